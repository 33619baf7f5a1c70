/*
 * Registers the hook as a rival hit target that follows it every frame. On the first trigger
 * contact from a PlayerLimb with a rigidbody, it latches on with a fixed joint, and crashes the
 * player when that limb's root is the Player.
 */
using UnityEngine;

public class ChainHook : JabJect
{
    RivalHitTargets.RivalTargets m_target;
    private bool m_latched;

    protected void Update()
    {
        // Moves the registered target along with the hook; the handle comes from Start.
        m_target.Target = Position;
    }

    protected void Start()
    {
        m_target = JabSingleton<RivalHitTargets>.Instance.AddTarget(Position);
    }

    void OnTriggerEnter(Collider _Col)
    {
        if (_Col.collider.rigidbody != null && !m_latched)
        {
            if (_Col.collider.GetComponent<PlayerLimb>())
            {

                // Set first, so every later contact, including one from another limb, is ignored.
                m_latched = true;

                if (_Col.collider.GetComponent<PlayerLimb>().Root.GetComponent<Player>())
                {
                    JabSingleton<Player>.Instance.Crash(Vector3.zero);
                }


                if (!rigidbody.isKinematic)
                {
                // A non-kinematic hook is sent backward along the bike at the player's orbit
                // speed.
                rigidbody.velocity = JabSingleton<Player>.Instance.Orbit.Speed * -JabSingleton<Player>.Instance.BikeForward.forward;
                }

                // Joins the hook to the limb's rigidbody so that the two move together.
                FixedJoint fixedJoint = gameObject.AddComponent<FixedJoint>();
                fixedJoint.connectedBody = _Col.collider.rigidbody;

            }
        }
    }

}
