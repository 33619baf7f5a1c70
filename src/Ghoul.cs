/*
 * An enemy that strafes side to side in local x between -5 and 5 at 4 units per second of game
 * time. It plays the matching strafe animation and is snapped to the floor every frame. The first
 * time the player's collider enters its trigger, unless the player is charging, it switches to
 * attacking and plays attack1 at speed 6. At 70% of that clip it spawns a GroundSlam child just in
 * front of itself and goes back to moving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ghoul : Enemy
{
    enum State
    {
        MOVING,
        ATTACKING
    }

    State m_state;
    /// <summary>
    /// The starting direction is random for each instance; GhoulCongo overrides it through
    /// GoingRight.
    /// </summary>
    bool m_goingRight = JabMath.RandomIntInRange(0, 2) == 1;

    public GameObject GroundSlam;
    /// <summary>
    /// Also used as the playback speed of the strafe animations.
    /// </summary>
    float m_strafeSpeed = 4.0f;

    /// <summary>
    /// Colliders that have already set off an attack; each collider sets one off at most once.
    /// </summary>
    List<Collider> m_collidersExploded = new List<Collider>();

    public override void Place(PathOrbiter _Orbiter)
    {
        // The ghoul is centered on the path before the base placement.
        _Orbiter.SetSideDistance(0.0f);
        base.Place(_Orbiter);
    }

    protected override void Update()
    {
        base.Update();
        if (m_state == State.MOVING)
        {
            if (m_goingRight)
            {
                LocalPosition += Vector3.right * m_strafeSpeed * JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
                // Turns around only after passing 5, so it can overshoot by one frame's step.
                if (LocalPosX > 5.0f)
                {
                    m_goingRight = false;
                }
            }
            else
            {
                LocalPosition -= Vector3.right * m_strafeSpeed * JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
                if (LocalPosX < -5.0f)
                {
                    m_goingRight = true;
                }
            }

            if (m_goingRight)
            {
                if (!animation.IsPlaying("strafe_right"))
                {
                    animation.Play("strafe_right");
                }
                // Set every frame so that the animation rate follows the strafe speed.
                animation["strafe_right"].speed = m_strafeSpeed;
 
            }
            else
            {
                if (!animation.IsPlaying("strafe_left"))
                {
                    animation.Play("strafe_left");
                }
                animation["strafe_left"].speed = m_strafeSpeed;
            }
        }

        // Stay to floor
        JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject, 0.001f);
    }

    IEnumerator CrashWhenDone()
    {
        // At speed 6 a 1.2 second clip gives 1.2 / 6 * 0.7 = 0.14 seconds.
        yield return new WaitForSeconds(animation["attack1"].length/animation["attack1"].speed*0.7f);

        GameObject slam = (GameObject)GameObject.Instantiate(GroundSlam, Position + transform.forward * 1.0f, Quaternion.identity);
        // Parented so that the slam moves with the ghoul.
        slam.transform.parent = transform;

        // Strafing resumes only here; while attacking, the ghoul holds its position but is still
        // floored.
        m_state = State.MOVING;
    }



    void OnTriggerEnter(Collider _Col)
    {
        if (_Col.GetComponent<Player>())
        {
            if (m_collidersExploded.IndexOf(_Col) >= 0)
                return;

            m_collidersExploded.Add(_Col);

            // A charging player triggers no attack, yet its collider is already recorded, so it
            // never triggers one later either.
            if (!JabSingleton<Player>.Instance.IsCharging)
            {
                animation["attack1"].speed = 6.0f;

                m_state = State.ATTACKING;
                if (!animation.IsPlaying("attack1"))
                {
                    animation.Play("attack1");
                }

                StartCoroutine(CrashWhenDone());


            }
            else
            {
                // Ignore him!
            }
        }
    }

    public bool GoingRight
    {
        get { return m_goingRight; }
        set { m_goingRight = value; }

    }

}
