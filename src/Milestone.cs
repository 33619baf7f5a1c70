/*
 * A text marker that can be placed a set distance ahead of the player along the path chain; its
 * orbiter is switched on only during that placement. It ignores out-of-range destruction until the
 * player has once come within 15 units, so a milestone placed far ahead stays until it is reached.
 */
using UnityEngine;

public class Milestone : RoadProp
{
    public tk2dTextMesh TextMesh;
    bool m_readyToDelete;

    //Used for placement
    private PathOrbiter m_orbiter;

    public string Text
    {
        get { return TextMesh.text; }
        set
        {
            // Commits only when the text changes, which avoids rebuilding the mesh for the same
            // text.
            if (TextMesh.text != value)
            {
                TextMesh.text = value;
                TextMesh.Commit();
            }
        }
    }

    protected void Awake()
    {
        m_orbiter = GetComponent<PathOrbiter>();
        // Shares the player's connecter so that NextPath follows the same chain of paths.
        m_orbiter.Connecter = Player.Instance.Orbit.Connecter;
        m_orbiter.enabled = false;
    }

    protected override void OnOutOfRangeDestroy()
    {
        if (m_readyToDelete)
        {
            base.OnOutOfRangeDestroy();
        }
    }

    private void FixedUpdate()
    {
        if (!m_readyToDelete)
        {
            // Latches: once true, it is never cleared.
            m_readyToDelete = (Position - Player.Instance.Position).magnitude < 15.0f;
        }
    }

    public void PlaceAtDistanceFromPlayer(float _Distance)
    {
        m_orbiter.enabled = true;

        m_orbiter.Path = JabSingleton<Player>.Instance.Orbit.Path;
        m_orbiter.SetAlpha(JabSingleton<Player>.Instance.Orbit.Alpha);

        // Bullshit Integral

        Vector3 LastPosition = m_orbiter.Position;
        // Alpha advances in steps of 0.01, and the straight-line length of each step is subtracted
        // from the remaining distance.
        float StepSize = 0.01f;

        // The loop ends only after the distance goes to zero or below, so it can overshoot by up
        // to one step.
        while (_Distance > 0.0f)
        {
            float Alph = m_orbiter.Alpha + StepSize;

            // Clamped so that the end of a path is sampled before switching; alpha 0.995 steps to
            // 1.0, then the next path starts at 0.
            if (Alph > 1.0f)
            {
                Alph = 1.0f;
            }

            m_orbiter.SetAlpha(Alph);

            _Distance -= (m_orbiter.Position - LastPosition).magnitude;

            LastPosition = m_orbiter.Position;

            // Move on to next path
            if (Alph == 1.0f)
            {
                m_orbiter.Path = m_orbiter.Connecter.NextPath(m_orbiter.Path);
                m_orbiter.SetAlpha(0.0f);
            }
        }

        transform.forward = m_orbiter.PathForward.normalized;
        // Lowered 3 units along its own up axis after facing the path.
        Position += transform.up * -3;

        m_orbiter.enabled = false;
    }

}
