using UnityEngine;

public class PileOfCrates : RoadProp
{
    public override void Place(PathOrbiter _Orbiter)
    {
        // The pile goes on a random lane offset from -3 to 3, depending on how JabMath bounds the
        // range.
        int Rand = JabMath.RandomIntInRange(-3, 3);

        _Orbiter.SetSideDistance(Rand);

        RaycastHit hitInfo;

        // The ray starts 30 units above the lane and hits only the RunningFloor layer, which drops
        // the pile onto the road surface.
        if (Physics.Raycast(_Orbiter.SidePathPosition + Vector3.up * 30.0f, Vector3.down, out hitInfo, 1000.0f, 1 << LayerMask.NameToLayer("RunningFloor")))
        {
            Position = hitInfo.point;
        }
        else
        {
            print("OH NO");
        }

        transform.forward = _Orbiter.PathForward;

        // Registers the pile's spot as a target for rivals.
        JabSingleton<RivalHitTargets>.Instance.AddTarget(Position);
    }

    /// <summary>
    /// Stay repeats the Enter check, so a body that was already inside still knocks the pile over.
    /// </summary>
    void OnTriggerStay(Collider _Col)
    {
        OnTriggerEnter(_Col);
    }

    void OnTriggerEnter(Collider _Col)
    {
        // A non-kinematic body or the player turns every child crate into live physics. The
        // component is then disabled, but trigger messages can still reach a disabled script.
        if (_Col.GetComponent<Rigidbody>() && !_Col.GetComponent<Rigidbody>().isKinematic || _Col.GetComponent<Player>())
        {
            Rigidbody[] Rigids = transform.GetComponentsInChildren<Rigidbody>();

            foreach (Rigidbody it in Rigids)
            {
                it.isKinematic = false;
            }

            enabled = false;
        }
    }
}
