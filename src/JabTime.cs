using UnityEngine;

/// <summary>
/// Game time: the engine's frame and fixed steps scaled by TimeGameDeltaScale (slow motion) and
/// zero while paused. The engine's own time is left running, so menus, the pause overlay and the
/// camera, which use Time.deltaTime, still animate while the game is paused.
/// </summary>
public class JabTime : JabSingleton<JabTime>
{
	public delegate void PauseChanged(bool _Paused);

	/// <summary>
	/// Raised only when IsPaused really changes, with the new value.
	/// </summary>
	public PauseChanged OnPauseChange;

	/// <summary>
	/// 1 is normal speed; GameManager lowers it for slow motion.
	/// </summary>
	public float TimeGameDeltaScale = 1.0f;

	bool m_isPaused;

	public bool IsPaused
	{
		get { return m_isPaused; }
		set
		{
			if (m_isPaused != value)
			{
				m_isPaused = value;
				if (OnPauseChange != null)
				{
					OnPauseChange(value);
				}
			}
		}
	}

	public float TimeGameDeltaTime
	{
		get { return m_isPaused ? 0.0f : Time.deltaTime * TimeGameDeltaScale; }
	}

	public float FixedGameDeltaTime
	{
		get { return m_isPaused ? 0.0f : Time.fixedDeltaTime * TimeGameDeltaScale; }
	}
}
