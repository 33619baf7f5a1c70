/*
 * A floating score label that is thrown off the player's bike, then falls, turns and fades until
 * destroyed. SetToTarget places it one unit above the target, gives it a launch velocity and
 * parents it to BikeForward. Each Update then detaches it, applies gravity of 9.8, moves it in
 * world space, aims it along its motion since the last frame plus a growing random skew, and fades
 * both text colors.
 */
using UnityEngine;

public class CashScoreInst : JabJect
{
	tk2dTextMesh m_text;
	
	Vector3 m_lastPos = Vector3.zero;
	Vector3 m_moveDir = Vector3.zero;
	float m_fallTimer = 5;
	
	Vector3 m_forwardFudge = JabMath.RandomVectorInRange(-0.6f, 0.6f);
	
	protected void Start()
	{
		m_text = GetComponent<tk2dTextMesh>();
	}
	
	public void SetScore( int _Val )
	{
		GetComponent<tk2dTextMesh>().text = _Val.ToString();
		GetComponent<tk2dTextMesh>().Commit();
	}
	
	protected void Update()
	{
		// Detaching keeps the label from following the bike after launch.
		transform.parent = null;
		m_moveDir.y -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime * 9.8f;
		
		if( transform.parent == null )
		{
			transform.position += m_moveDir * JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
		}
		else
		{
			LocalPosition += m_moveDir * JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
		}
		
		m_fallTimer -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime * 12;
		
		transform.forward = Position - m_lastPos + m_forwardFudge;
		// The skew grows by its own size times the frame time, so the tilt drifts further each
		// frame.
		m_forwardFudge += m_forwardFudge * JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
		
		Color c = m_text.color;
		c.a = JabMath.LinearMoveTowardsDeltaTime(c.a, 0, JabSingleton<JabTime>.Instance.TimeGameDeltaTime * 1f);
		m_text.color = c;
		
		c = m_text.color2;
		c.a = JabMath.LinearMoveTowardsDeltaTime(c.a, 0, JabSingleton<JabTime>.Instance.TimeGameDeltaTime * 1f);
		m_text.color2 = c;
		
		// Only color2's alpha decides when the label is destroyed.
		if( c.a == 0f )
		{
			Destroy( gameObject );
		}
		
		m_text.Commit();
		
		m_lastPos = Position;
	}

	
	public void SetToTarget(Transform _Transform)
	{
		transform.position = _Transform.position + Vector3.up;
		Vector3 moveDir = Vector3.right * 5f;
		
		// The launch is 5 units along x, negated when the player's SideDistance is positive, with
		// y 3 and z -4. It is then jittered by up to one unit in x and y.
		if(JabSingleton<Player>.Instance.Orbit.SideDistance > 0)
			moveDir *= -1;
		
		moveDir.y = 3;
		moveDir.z = -4;
		
		moveDir.x += JabMath.RandomFloatInRange(-1f, 1f);
		moveDir.y += JabMath.RandomFloatInRange(-1f, 1f);
		
		transform.parent = JabSingleton<Player>.Instance.BikeForward;
		
		// Seeds the last position so the first facing uses real motion.
		m_lastPos = Position;
		
		m_moveDir = moveDir;
	}
	
	public Vector3 MoveDir
	{
		get{ return m_moveDir; }
		set{ m_moveDir = value; }
	}
}
