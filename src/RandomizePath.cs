/*
 * When the Randomize box is ticked, rewrites the knots of the first spline of this object's
 * MegaShape in place, keeping their number. The first knot goes at the origin, and each later knot
 * goes KnotDistance along a direction made of KnotDirection plus a random offset. Handles lie
 * straight along that direction, so the curve passes smoothly through every knot. The work runs
 * once and the flag is cleared.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomizePath : JabJect {

    public bool AllowFreeXEnds = false;
    public bool AllowFreeYEnds = false;
    public bool AllowFreeZEnds = false;
    public bool Randomize = false;

    public Vector3 KnotDirection = Vector3.forward;
    public Vector3 KnotOffsetRange = Vector3.zero;
    public Vector3 KnotOffsetBias = Vector3.zero;
    public float KnotDistance = 5;
    public float HandleDistanceFromKnot = .5f;
    public bool MakeLastDirectionSameAsInitialDirection = true;
	
	// Update is called once per frame
	protected void Update () {
        if(Randomize)
        {
            Vector3 dir = KnotDirection.normalized;

            MegaShape Shape = GetComponent<MegaShape>();
            System.Collections.Generic.List<MegaKnot> Knots = Shape.splines[0].knots;

            for (int i = 0; i < Knots.Count; i++)
            {
                // For the last knot, the direction can be reset to KnotDirection and then have
                // chosen components replaced by random values. These replacements are not
                // normalized, so the final step can be longer than KnotDistance. For example,
                // forward with a free y of 0.2 gives (0, 0.2, 1).
                if (MakeLastDirectionSameAsInitialDirection && i == Knots.Count - 1)
                    dir = KnotDirection.normalized;
                if (AllowFreeXEnds && i == Knots.Count - 1)
                    dir.x = JabMath.RandomFloatInRange(-KnotOffsetRange.x, KnotOffsetRange.x) + KnotOffsetBias.x;
                if (AllowFreeYEnds && i == Knots.Count - 1)
                    dir.y = JabMath.RandomFloatInRange(-KnotOffsetRange.y, KnotOffsetRange.y) + KnotOffsetBias.y;
                if (AllowFreeZEnds && i == Knots.Count - 1)
                    dir.z = JabMath.RandomFloatInRange(-KnotOffsetRange.z, KnotOffsetRange.z) + KnotOffsetBias.z;

                MegaKnot _curr = Knots[i];
                // Does our previous node exist. If so grab it's position for this stuff
                if (i == 0)
                    _curr.p = Vector3.zero;
                else
                    _curr.p = Knots[i - 1].p + dir * KnotDistance;
                // Handles are symmetric along the direction. For example, with KnotDistance 5 and
                // HandleDistanceFromKnot 0.5, each handle is 2.5 from the knot.
                _curr.invec = _curr.p - dir * KnotDistance * HandleDistanceFromKnot;
                _curr.outvec = _curr.p + dir * KnotDistance * HandleDistanceFromKnot;

                // generate the direction to use in the next step
                dir = KnotDirection.normalized + new Vector3(JabMath.RandomFloatInRange(-KnotOffsetRange.x, KnotOffsetRange.x) + KnotOffsetBias.x, JabMath.RandomFloatInRange(-KnotOffsetRange.y, KnotOffsetRange.y) + KnotOffsetBias.y, JabMath.RandomFloatInRange(-KnotOffsetRange.z, KnotOffsetRange.z) + KnotOffsetBias.z);
                dir.Normalize();
            }

            Randomize = false;
        }

	}
}
