/*
 * Places a line of three ghouls. It centers itself and places normally, then offsets the orbiter
 * by 21. For each ghoul it offsets the orbiter by -7, sets a side distance between two random
 * gaps, and spawns a child ghoul there facing back along the path. All three ghouls share one
 * random strafe direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhoulCongo : RoadProp
{
    public Ghoul GhoulGuy;
    private List<Ghoul> m_ghouls = new List<Ghoul>();

    public override void Place(PathOrbiter _Orbiter)
    {
        _Orbiter.SetSideDistance(0.0f);

        base.Place(_Orbiter);

        _Orbiter.OffsetByAlphaGuesstimate(21.0f);

        float Gap1 = JabMath.RandomFloatInRange(-4.0f, -1.0f);
        float Gap2 = JabMath.RandomFloatInRange(1.0f, 4.0f);

        bool DefaultRightGoing = JabMath.RandomIntInRange(0, 2) == 1;


        for (int count = 0 ; count < 3 ; ++count)
        {

            // count / 3 gives 0, 1/3 and 2/3, so Gap2 itself is never reached; Gap1 -3 and Gap2 3
            // give sides -3, -1 and 1.
            _Orbiter.SetSideDistance(JabMath.LinearInterpolate(Gap1, Gap2, count / 3.0f));
            _Orbiter.OffsetByAlphaGuesstimate(-7);

            Ghoul GhoulObj = ((GameObject)GameObject.Instantiate(GhoulGuy.gameObject)).GetComponent<Ghoul>();

            GhoulObj.transform.parent = transform;

            GhoulObj.transform.position = _Orbiter.SidePathPosition;
            // Raised 3 units before SetToFloor is applied with an offset of 0.75.
            GhoulObj.transform.localPosition += Vector3.up * 3.0f;
            GhoulObj.transform.forward = -_Orbiter.PathForward;


            GhoulObj.GoingRight = DefaultRightGoing;

            JabSingleton<PushToFloor>.Instance.SetToFloor(GhoulObj.gameObject, 0.75f);

            m_ghouls.Add(GhoulObj);

        }
    }
}
