/*
 * Sizes a blood overlay to fill its parent camera's view and spawns random Splatter sprites on it.
 * BloodParticleRotate spins its object each frame by a rate that is fixed per instance and scaled
 * by game time. BloodyLense.Start takes its camera from the parent transform and needs one there.
 */
using UnityEngine;

public class BloodParticleRotate : JabJect
{
	Vector3 turn = JabMath.RandomVectorInRange(-360f, 360f);
	
	protected void Update()
	{
		transform.Rotate(turn * JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
	}
}

public class BloodyLense : JabSingleton<BloodyLense> 
{
	public UnityEngine.Camera ObjectCamera;
	public Splatter[] Bloods;
	public Transform SafeScale;
	
	public Vector3 TargetCamera
	{
		get{ return transform.parent.position; } 
	}
	
	// Use this for initialization
	protected void Start () 
	{
		Transform camTransform = transform.parent;
		
		Camera cam = camTransform.camera;
		if(JabSingleton<GameCam>.IsAlive)
		{
			// The field of view is copied before the screen corners are measured, so the measured
			// size matches the game view.
			cam.fieldOfView = JabSingleton<GameCam>.Instance.camera.fieldOfView;
		}
		
		// The screen corners are projected one unit in front of the camera, and their x and y
		// spans become the lens scale.
		Vector3 bottomLeft = camTransform.camera.ScreenToWorldPoint(new Vector3(0, 0, 1));
		Vector3 topRight = camTransform.camera.ScreenToWorldPoint(new Vector3(camTransform.camera.GetScreenWidth(), 
			camTransform.camera.GetScreenHeight(), 1));
		ScaleX = topRight.x - bottomLeft.x;
		ScaleY = topRight.y - bottomLeft.y;
	}
	
	public void CreateStreak(Vector3 _Pos)
	{
		
	}
	
	public void AddBlood(Vector3 _Pos)
	{
		tk2dSprite splat = ( Instantiate(Bloods[JabMath.RandomIntInRange(0, Bloods.Length)].gameObject) as 
			GameObject ).GetComponent<tk2dSprite>();
		
		splat.transform.parent = transform;
		// Parents the splat to the lens and turns it along the line from the lens toward GameCam,
		// so GameCam must exist here.
		splat.transform.forward = JabSingleton<GameCam>.Instance.Position - Position;
		
		
		splat.transform.position = _Pos;
	}
	
	public void AddBlood()
	{
		// Dividing the world bounds by the local scale gives the unscaled extent. A random value
		// in -Size..Size, halved, spans from -half to +half, so TransformPoint lands the splat on
		// the lens surface.
		Vector3 Size = renderer.bounds.size;
		Size.x /= LocalScale.x;
		Size.y /= LocalScale.y;
		AddBlood(transform.TransformPoint(
			new Vector3(JabMath.RandomFloatInRange(-Size.x,Size.x) / 2f, JabMath.RandomFloatInRange(-Size.y,Size.y) / 2f,0f)));
	}
}
