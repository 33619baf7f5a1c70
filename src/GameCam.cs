using UnityEngine;

/// <summary>
/// The camera the player sees; its AudioSource plays the music. The other cameras only hold
/// poses: each frame this one eases its position, rotation and field of view toward TargetCamera.
/// The ease starts gently whenever the target changes (MoveTimer back to 0) and quickens over a
/// second. It steps by JabTime.MenuDeltaTime, so it keeps moving while the game is paused.
/// </summary>
public class GameCam : JabSingleton<GameCam>
{
	// Share of the remaining way covered per second, at MoveTimer 0 and at MoveTimer 1.
	const float GentleEase = 2.0f;
	const float FullEase = 10.0f;

	public Camera ChaseCam;
	public Camera CoolCam;
	public Camera UpgradeCam;
	public Camera ResultsCam;
	public Camera OptionsCam;
	public Camera CustomizeCam;
	public Camera ChargeCam;
	public Camera JumpCamera;
	public FocusRivalCam FocusRivalCam;

	/// <summary>
	/// Progress of the current ease, 0 to 1 over a second; setting 0 restarts it.
	/// </summary>
	public float MoveTimer;

	/// <summary>
	/// Set by GameManager while a rival's crash is followed: the camera then turns to the rival's body.
	/// </summary>
	public bool IsFocusingOnCrash;

	Camera m_targetCamera;

	public Camera TargetCamera
	{
		get { return m_targetCamera; }
		set
		{
			if (m_targetCamera != value)
			{
				m_targetCamera = value;
				MoveTimer = 0.0f;
			}
		}
	}

	protected void LateUpdate()
	{
		if (m_targetCamera == null)
		{
			return;
		}
		MoveTimer = JabMath.LinearMoveTowards(MoveTimer, 1.0f, 1.0f);
		float ease = Mathf.Clamp01(JabMath.LinearInterpolate(GentleEase, FullEase, MoveTimer) * JabTime.MenuDeltaTime);

		Position = JabMath.LinearInterpolate(Position, m_targetCamera.transform.position, ease);
		Quaternion wanted = m_targetCamera.transform.rotation;
		if (IsFocusingOnCrash && JabSingleton<RivalBike>.IsAlive && RivalBike.Instance.BipRoot != null && RivalBike.Instance.BipRoot.position != Position)
		{
			wanted = Quaternion.LookRotation(RivalBike.Instance.BipRoot.position - Position);
		}
		Rotation = Quaternion.Slerp(Rotation, wanted, ease);
		camera.fieldOfView = JabMath.LinearInterpolate(camera.fieldOfView, m_targetCamera.fieldOfView, ease);
	}
}
