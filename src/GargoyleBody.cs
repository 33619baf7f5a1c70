/*
 * Drives the gargoyle's body from its parent's PathOrbiter, copying the side-path position and
 * heading each frame. It lands and runs when the player comes close in the same lane. It destroys
 * itself once it is behind the player, out of view and more than 15 units away. While it is
 * grounded, a trigger contact from a non-invincible player, reported by the child
 * JabParentCollisionInform, crashes the player. While the eat animation plays, the orbiter's speed
 * is brought to almost zero and the orbiter is then switched off.
 */
using UnityEngine;

public class GargoyleBody : JabJect
{
    /// <summary>
    /// True from Run until Fly; the gargoyle can crash the player only while this is true.
    /// </summary>
    private bool m_onFloor;
    private SkinnedMeshRenderer m_renderer;

    private PathOrbiter m_orbiter;


    protected void Start()
    {
        // Requires a PathOrbiter on the parent and a SkinnedMeshRenderer and a
        // JabParentCollisionInform among the children.
        m_orbiter = transform.parent.GetComponent<PathOrbiter>();
        m_renderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        animation["land"].speed = 1.0f;
        animation["takeoff"].speed = 1.0f;

        transform.GetComponentInChildren<JabParentCollisionInform>().TriggerEntered += TriggerEnter;
    }

    private void TriggerEnter(Collider _Col, JabParentCollisionInform _Me)
    {
        if (m_onFloor && _Col == Player.Instance.collider && !Player.Instance.IsInvincible)
        {
            // Pushes the player 5 along the gargoyle's facing and 3 upward.
            Player.Instance.Crash(transform.forward*5.0f + Vector3.up*3.0f);
        }
    }


    protected void Update() {

        Position = m_orbiter.SidePathPosition;
        Forward = m_orbiter.PathForward;

        if (m_orbiter.Alpha < JabSingleton<Player>.Instance.Orbit.Alpha)
        {
            // Counts as behind when its alpha is lower and it is on the player's path or on the
            // path the connecter lists before it.
            if (m_orbiter.Path == JabSingleton<Player>.Instance.Orbit.Path || m_orbiter.Connecter.PreviousPath(JabSingleton<Player>.Instance.Orbit.Path) == m_orbiter.Path)
            {
                if ((JabSingleton<Player>.Instance.Position - Position).magnitude > 15 && !m_renderer.isVisible)
                {
                    Destroy(gameObject);
                }
            }
        }
        
        if (!animation.IsPlaying("eat"))
        {
            // Triggers within 20 units when the side distances differ by less than 2; Run does
            // nothing if the gargoyle is already grounded.
            if ((Position - JabSingleton<Player>.Instance.Position).magnitude < 20.0f
                && Mathf.Abs(m_orbiter.SideDistance - JabSingleton<Player>.Instance.Orbit.SideDistance) < 2.0f)
            {
                Run();
            }
        }
        else
        { // He be distracted

            // Approaches -0.00001 rather than 0; once the speed equals that value exactly, the
            // orbiter is disabled.
            m_orbiter.Speed = JabMath.LinearMoveTowards(m_orbiter.Speed, -0.00001f, 10.0f);

            if (m_orbiter.Speed == -0.00001f)
                m_orbiter.enabled = false;
        }
    }


    void Run()
    {
        if (!m_onFloor)
        {
            m_onFloor = true;
            StartCoroutine(Land());
        }
    }

    void Eat()
    {
        if (!animation.IsPlaying("eat"))
        {
            animation.CrossFade("eat", 3.0f);
        }
    }

    void Fly()
    {
        // The grounded flag is cleared before the takeoff plays, so the crash check stops at once.
        if (m_onFloor)
        {
            m_onFloor = false;

            StartCoroutine(TakeOff());
        }
    }
    System.Collections.IEnumerator TakeOff()
    {
        animation["takeoff"].time = 0;
        animation.CrossFade("takeoff");
        // Waits the clip length divided by its speed (a 2 second clip at speed 1 waits 2 seconds),
        // then blends into the flight loop.
        yield return new WaitForSeconds(animation["takeoff"].length/animation["takeoff"].speed);

        animation.CrossFade("flyingfast");
    }

    System.Collections.IEnumerator Land()
    {
        // Rewinds the clip so that a repeat landing plays from the start.
        animation["land"].time = 0;
        animation.Play("land");
        yield return new WaitForSeconds(animation["land"].length / animation["land"].speed);

        animation.CrossFade("run");

    }
}
