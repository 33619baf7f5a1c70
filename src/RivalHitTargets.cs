/*
 * Keeps registered target points and picks one for a knocked-off rival: the nearest point that
 * lies ahead along the given forward and on the side opposite the given direction. AddTarget
 * appends a point and returns its holder; BestTarget scans every point.
 */
using UnityEngine;
using System.Collections.Generic;

public class RivalHitTargets : JabSingleton<RivalHitTargets>
{
    public class RivalTargets
    {
        public Vector3 Target;

        public RivalTargets(Vector3 _Target)
        {
            Target = _Target;
        }
    }

    List<RivalTargets> m_targets = new List<RivalTargets>();

    public RivalTargets AddTarget(Vector3 _Pos)
    {
        RivalTargets _Tar = new RivalTargets(_Pos);
        m_targets.Add(_Tar);
        return _Tar;
    }

    private void OnDrawGizmos()
    {
    }

    public Vector3 BestTarget(Vector3 _Pos, Vector3 _Forward, Vector3 _Direction)
    {
        Vector3 _BestTarget = Vector3.zero;

        foreach (RivalTargets _Target in m_targets)
        {
            // Dot(-_Forward, d) < 0 means Dot(_Forward, d) > 0, so the target must be ahead along
            // _Forward; the inner test requires it to lie opposite _Direction.
            Vector3 _DirectionToTarget = (_Target.Target - _Pos).normalized;
            //Should be in the opposite direction of the bikes forward vector of the rival
            if (Vector3.Dot(-_Forward, _DirectionToTarget) < 0)
            {
                //Target should be in the direction away from the player
                if (Vector3.Dot(_Direction, _DirectionToTarget) < 0)
                {
                    // Vector3.zero means no match yet, so the first passing target is taken and
                    // later ones replace it only when strictly closer.
                    if (_BestTarget == Vector3.zero || ((_BestTarget - _Pos).magnitude > (_Target.Target - _Pos).magnitude))
                    {
                        _BestTarget = _Target.Target;
                    }
                }
            }
        }

        return _BestTarget;
    }

}
