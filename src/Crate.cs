/*
 * A crate that stays kinematic and plays a random hit sound when something strikes it hard near
 * the player. It switches off its collider once an invincible player comes within 2 units.
 */
using UnityEngine;
using System.Collections;

public class Crate : RoadProp
{
    public AudioClip[] HitSFX;
    private bool m_allowSFX=true;

    protected override void Start()
    {
        // Does not call base.Start.
        rigidbody.isKinematic = true;
    }

    /// <summary>
    /// Overrides RoadProp's OnDestroy with nothing, so the base version does not run.
    /// </summary>
    protected override void OnDestroy()
    {
    }

    private void OnCollisionEnter(Collision _Col)
    {
        // After a sound plays, TimeUntilNextSFX blocks further sounds for 0.5 seconds.
        if (m_allowSFX)
        {
            // Only collisions within 10 units of the player and with an impact force above 0.5
            // make a sound.
            if ((JabSingleton<Player>.Instance.Position - Position).magnitude < 10)
            {
                if (_Col.impactForceSum.magnitude > 0.5f)
                {
                    audio.PlayOneShot(HitSFX[Random.Range(0, HitSFX.Length)]);
                    StartCoroutine(TimeUntilNextSFX());
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (JabSingleton<Player>.Instance.IsInvincible)
        {
            if ((JabSingleton<Player>.Instance.Position - Position).magnitude < 2.0f)
            {
                // The invincible player then passes through the crate instead of hitting it.
                collider.enabled = false;
            }
        }
    }

    IEnumerator TimeUntilNextSFX()
    {
        m_allowSFX = false;

        yield return new WaitForSeconds(0.5f);

        m_allowSFX = true;
    }
}
