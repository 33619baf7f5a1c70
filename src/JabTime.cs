using UnityEngine;

/// <summary>
/// Game time: the engine's frame and fixed steps scaled by TimeGameDeltaScale (slow motion) and
/// zero while paused. A pause also holds the engine's time (Time.timeScale 0), so physics, fixed
/// steps, animations and WaitForSeconds hold too; menus, the pause overlay and the camera step by
/// MenuDeltaTime, which keeps running.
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
				Time.timeScale = value ? 0.0f : 1.0f;
				if (OnPauseChange != null)
				{
					OnPauseChange(value);
				}
			}
		}
	}

	/// <summary>
	/// The frame step for menus, the pause overlay and the camera: the engine's, or the real one
	/// while paused.
	/// </summary>
	public static float MenuDeltaTime
	{
		get { return Time.timeScale > 0.0f ? Time.deltaTime : Time.unscaledDeltaTime; }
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
