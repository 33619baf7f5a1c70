/*
 * Registers a rival hit target and keeps it half a unit below this object every frame.
 */
using UnityEngine;

public class HangingBiker : JabJect
{
    private RivalHitTargets.RivalTargets m_target;

    protected void Start()
    {
        m_target = JabSingleton<RivalHitTargets>.Instance.AddTarget(Position);
    }

    protected void Update()
    {
        m_target.Target = (Position + -Vector3.up*0.5f);
    }

}
