/*
 * Places itself on the path center, then offsets the orbiter by -3 and spawns one ghoul there as a
 * child, 4 units higher and facing back along the path.
 */
using UnityEngine;

public class GhoulPopulate : RoadProp
{
    public Ghoul GhoulGuy;

    public override void Place(PathOrbiter _Orbiter)
    {
        _Orbiter.SetSideDistance(0.0f);
        base.Place(_Orbiter);

        _Orbiter.OffsetByAlphaGuesstimate(-3.0f);

        GameObject Ghoul = (GameObject)GameObject.Instantiate(GhoulGuy.gameObject, _Orbiter.Position, Quaternion.identity);

        Ghoul.transform.parent = transform;
        Ghoul.transform.position += Vector3.up * 4.0f;
        Ghoul.transform.forward = -_Orbiter.PathForward;
    }
}
