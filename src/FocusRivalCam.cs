using UnityEngine;

/// <summary>
/// The rival's taunt shot. Between Begin and StopTaunt it holds the pose of the mount on the
/// rival's head (RivalHeadCam); RivalBike points GameCam.TargetCamera at this camera meanwhile.
/// </summary>
public class FocusRivalCam : ActionCam
{
	bool m_focusing;

	public void Begin()
	{
		m_focusing = true;
	}

	/// <summary>
	/// Ends the shot and puts the game camera back on the chase camera.
	/// </summary>
	public void StopTaunt()
	{
		m_focusing = false;
		JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.ChaseCam;
	}

	protected void Update()
	{
		if (m_focusing && JabSingleton<RivalHeadCam>.IsAlive)
		{
			Position = JabSingleton<RivalHeadCam>.Instance.Position;
			Rotation = JabSingleton<RivalHeadCam>.Instance.Rotation;
		}
	}
}
