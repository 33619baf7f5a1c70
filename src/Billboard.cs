/*
 * Puts a billboard 6 units to a randomly chosen side of the path and sets it on the floor. It
 * registers a navigation block there, and a rival hit target at its AdComponent child. The block
 * is removed again when the billboard is destroyed out of range.
 */
using UnityEngine;

public class Billboard : RoadWreckage
{
    protected override void Start()
    {
        base.Start();
    }

    private PathIterativeBlocks.NavBlock m_blocker;

    public override void Place(PathOrbiter _Orbiter)
    {
        // Only one of the random results puts the billboard on the +6 side; every other result
        // puts it on the -6 side.
        if (JabMath.RandomIntInRange(1, 3) == 2)
        {
            _Orbiter.SideDistance = 6;
        }
        else
        {
            _Orbiter.SideDistance = -6;
        }



        base.Place(_Orbiter);

        // The handle is kept so that OnOutOfRangeDestroy removes this same block; the side
        // distance is cast to int here.
        m_blocker = JabSingleton<PathIterativeBlocks>.Instance.AddBlock(_Orbiter.Path, _Orbiter.Alpha, (int)_Orbiter.SideDistance);

        JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject, 0.0f);


        JabSingleton<RivalHitTargets>.Instance.AddTarget(transform.FindChild("AdComponent").position);

        // Half the time the board is turned to face the other way about the vertical axis.
        if (JabMath.RandomIntInRange(0, 2) == 1)
        {
            transform.Rotate(Vector3.up * 180.0f);
        }
    }

    protected override void OnOutOfRangeDestroy()
    {
        base.OnOutOfRangeDestroy();
        JabSingleton<PathIterativeBlocks>.Instance.RemoveBlock(m_blocker);
    }

}
