/*
 * Once the rigidbody is non-kinematic, each physics step checks for RunningFloor within 100 units
 * below. If there is none, it plays the scream and starts a 0.5 second timer. When the timer runs
 * out, the component disables itself and calls StopCrashFocus; if crash focus ends earlier, it
 * only disables itself.
 */
using UnityEngine;

public class ScreamOnFallOut : JabJect
{
    public AudioClip Scream;

    float m_stopChaseTimer;

    protected void FixedUpdate()
    {
        if (m_stopChaseTimer > 0)
        {
            if (!JabSingleton<GameManager>.Instance.FocusOnCrash)
            {
                enabled = false;
            }
            m_stopChaseTimer -= JabSingleton<JabTime>.Instance.FixedGameDeltaTime;
            if (m_stopChaseTimer <= 0)
            {
                enabled = false;
                JabSingleton<GameManager>.Instance.StopCrashFocus();
            }
        }
        else if (!rigidbody.isKinematic)
        {
            if (!Physics.Raycast(new Ray(Position, Vector3.down), 100, 1 << LayerMask.NameToLayer("RunningFloor")))
            {
                audio.PlayOneShot(Scream);
                m_stopChaseTimer = 0.5f;
            }
        }
    }
}
