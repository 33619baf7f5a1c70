/*
 * Each physics step, moves a CharacterController toward the side point that a PathOrbiter keeps on
 * the track. The horizontal step is capped at StrafeSpeed. A simple fall term is added while
 * airborne, and a downward push is added while grounded. m_verticalStep carries the vertical
 * displacement from one step to the next. The RunSpeed and SideDistance properties pass straight
 * through to the orbiter. LateralDistance reports how far this body has drifted from the orbiter's
 * own track point once the side offset is taken away.
 */
using UnityEngine;

public class PathOrbitController : JabJect
{
    public PathOrbiter Orbiter;
    private float m_lastPositiveY = 0f;
    private float m_verticalStep = 0f;
    public float StrafeSpeed = 1.0f;

    protected void FixedUpdate()
    {
        //Update the position, if necessary
            Vector3 targetPos = Orbiter.SidePathPosition;
            // Only the horizontal gap is chased, so any vertical motion comes from the gravity
            // branch below and not from height changes in the track.
            Vector3 dif = targetPos - Position;
            
            dif.y = 0f;

            // When the body already sits exactly on the target, nothing moves this step, not even
            // gravity.
            if (dif.magnitude > 0f)
            {
                
                // Move takes a displacement per call, so StrafeSpeed is in units per fixed step.
                // For example, with StrafeSpeed 1 and a gap of 3, the step becomes 1 unit toward
                // the target.
                if (dif.magnitude > StrafeSpeed)
                {
                    dif.Normalize();
                    dif *= StrafeSpeed;
                }

                // Gravity / groundcheck stuff
                if (!GetComponent<CharacterController>().isGrounded)
                {
                    // While airborne, the downward displacement grows by 0.98 × delta each step.
                    // With a delta of 0.02, the first step falls 0.0196, the second 0.0392, and so
                    // on.
                    m_verticalStep += -JabSingleton<JabTime>.Instance.FixedGameDeltaTime * 9.8f / 10f;
                    dif.y = m_verticalStep;
                }
                else
                {
                    // On the ground, the carried value is reset from the controller's current
                    // vertical speed and clamped at zero, so a fall from earlier does not carry
                    // over.
                    m_verticalStep = GetComponent<CharacterController>().velocity.y * JabSingleton<JabTime>.Instance.FixedGameDeltaTime;
                    if (m_verticalStep < 0)
                        m_verticalStep = 0f;
                    // Records the upward slope of travel as the y of the normalized velocity, read
                    // through LastPositiveY.
                    if (GetComponent<CharacterController>().velocity.y > 0)
                    {
                        m_lastPositiveY = GetComponent<CharacterController>().velocity.normalized.y;
                    }

                    // When not rising, the body is pushed down by a unit so the next Move touches
                    // the ground and isGrounded stays true.
                    if (m_verticalStep <= 0f)
                        dif.y -= 1f;
                }

                GetComponent<CharacterController>().Move(dif);

            }

    }

    private void OnExternalVelocity()
    {
        // Do nothing, just need it not to break
    }

    public float LateralDistance
    {
        get
        {
            // Removes the side offset the orbiter applied to its path point, then measures to that
            // point. Zero means the body is exactly where the offset would put it.
            Vector3 orbitPos = Position - (Orbiter.SidePathPosition - Orbiter.Position);
            Vector3 actualPos = Orbiter.Position;

            return (orbitPos - actualPos).magnitude;

        }
    }

    public float RunSpeed
    {
        set { Orbiter.Speed = value; }
        get { return Orbiter.Speed; }
    }

    public float SideDistance
    {
        set { Orbiter.SideDistance = value; }
        get { return Orbiter.SideDistance; }
    }

    public float LastPositiveY
    {
        get { return m_lastPositiveY; }
    }
}
