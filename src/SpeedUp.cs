/*
 * Runs the speedometer and engine sound in FixedUpdate. The needle angle follows the player's
 * orbit speed as a fraction of its maximum and jitters near the top while charging. Engine pitch
 * eases toward a target set by the pressed, charging, airborne and stopped states. Holding the
 * mouse over the collider sets IsDown, which builds a timer from 0 to 1 that shakes the gauge
 * around its base position.
 */
using UnityEngine;


public class SpeedUp : JabUIObj  
{
	/// <summary>
	/// The shared speed fraction, from 0 to 1, written on every physics step.
	/// </summary>
	public static float PropSpeed = 0;
	
	public GameObject		Needle;
	public AudioSource		Engine;
	
	public bool				IsDown { get; private set; }

	Vector3					m_basePosition;
	float					m_constantSpeedUpTimer	= 0;
	float					m_needleRotation		= 40;
	
	protected void Start()
	{
		m_basePosition = LocalPosition;
		Engine.pitch = 0.5f;
	    
	}
	
	void FixedUpdate()
	{		
		Needle.transform.rotation = Quaternion.identity;
	
		// get the max Max Speed from player

		float maxspeed = JabSingleton<Player>.Instance.MaxPossibleSpeed;
        float amount = JabSingleton<Player>.Instance.Orbit.Speed / maxspeed;

        // Speeds above the maximum are capped, so the needle stops at -216 degrees.
        if (amount > 1f)
        {
            amount = 1f;
        }
		
		PropSpeed = amount;
		
		if (Player.Instance.IsCharging == true)
		{
			m_needleRotation = JabMath.RandomFloatInRange( -200f, -216f);	
		}
		else
		{
			m_needleRotation = JabMath.LinearInterpolate( 40f, -216f, amount);
		}
		
		
		Needle.transform.Rotate(Vector3.forward, m_needleRotation);
		
		if (Input.GetMouseButton(0))
		{
			RaycastHit hit;
			if( collider.Raycast( ObjectCamera.ScreenPointToRay(Input.mousePosition), out hit, ObjectCamera.farClipPlane))
			{
				IsDown = true;					
			}
			else
            {
				IsDown = false;
			}

		}
		else
		{
			IsDown = false;			
		}
		
		// Later checks override earlier ones, so a stopped player gets pitch 0 even while
		// charging.
		float pitch = 0.75f;
		
		if( IsDown == true)
			pitch = 1f;
		
		if (Player.Instance.IsCharging == true)
		{
			pitch = 1.2f;
		}
		
		if (Player.Instance.GetComponent<CharacterController>().isGrounded == false)
		{
			pitch = 1.2f;
		}

        if (Player.Instance.MoveSpeed == 0)
        {
            pitch = 0f;
        }
		
		// Pitch eases toward the target rather than jumping, starting from the 0.5 set in Start.
		Engine.pitch = JabMath.LinearMoveTowards(Engine.pitch, pitch, 1f);
		
		
		if (IsDown == true)
		{
			m_constantSpeedUpTimer+= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
		}
		else
		{
			m_constantSpeedUpTimer-= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
		}
			
		if ( m_constantSpeedUpTimer > 1 )
		{
			m_constantSpeedUpTimer = 1;
		}
		else if ( m_constantSpeedUpTimer < 0)
		{
			m_constantSpeedUpTimer = 0;
		}
		
		// The shake is at most 0.1 units per axis at a full timer, which takes one unit of held
		// game time to reach and the same to drain.
		LocalPosX = m_basePosition.x + JabMath.RandomFloatInRange( -1f, 1f) * m_constantSpeedUpTimer * 0.1f;
		LocalPosY = m_basePosition.y + JabMath.RandomFloatInRange( -1f, 1f) * m_constantSpeedUpTimer * 0.1f;
	}
}
