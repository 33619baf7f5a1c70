/*
 * Road wreckage that spawns the first RubbleParts prefab as a child, turned across the path at a
 * random side distance, and hides its own renderer. It registers a PathNavigation blocker as wide
 * as its renderer bounds. The blocker is removed on destroy or on out-of-range destroy, if
 * PathNavigation is still alive.
 */
using UnityEngine;

public class LongCar : RoadWreckage
{
    public GameObject[] Cars;

    public GameObject[] RubbleParts;

    PathNavigation.PathBlocker m_blocker;

    private Vector3 m_minPos = Vector3.zero;
    private Vector3 m_maxPos = Vector3.zero;


    public override void Place(PathOrbiter _Orbiter)
    {
        GameObject Carr = (GameObject)GameObject.Instantiate(RubbleParts[0]);

        // Half the spawned car's collider size along z.
        float HalfLength = Carr.collider.bounds.size.z * 0.5f;

        // Limits the side to ±14 minus a quarter of the car length; a length of 8 gives -12 to 12.
        _Orbiter.SetSideDistance(JabMath.RandomFloatInRange(-14 + HalfLength / 2, 14 - HalfLength / 2));


        base.Place(_Orbiter);
        // The car's right axis follows the path, so its z length spans across the road.
        Carr.transform.right = _Orbiter.PathForward;

        Carr.transform.position = _Orbiter.SidePathPosition;
        Carr.transform.parent = transform;
        renderer.enabled = false;

        // The width comes from the x size of the hidden renderer's bounds.
        m_blocker = JabSingleton<PathNavigation>.Instance.AddBlocker(_Orbiter.Path, _Orbiter.Alpha, _Orbiter.SideDistance, renderer.bounds.size.x, gameObject);
    }

    void OnDrawGizmos()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Removes only while PathNavigation is alive and a blocker is held, then clears the field
        // so that no second removal happens.
        if (JabSingleton<PathNavigation>.IsAlive && m_blocker != null)
        {
            JabSingleton<PathNavigation>.Instance.RemoveBlocker(m_blocker);
            m_blocker = null;
        }
    }

        protected override void OnOutOfRangeDestroy()
        {
            base.OnOutOfRangeDestroy();
            if (JabSingleton<PathNavigation>.IsAlive)
            {
                JabSingleton<PathNavigation>.Instance.RemoveBlocker(m_blocker);
            }
            // Cleared so that OnDestroy skips the removal afterwards.
            m_blocker = null;
        }
    }
