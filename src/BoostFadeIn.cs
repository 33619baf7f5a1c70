/*
 * Drives a boost gauge through a three-state cycle and starts or stops the player's charge. Value,
 * kept in 0..1, sets the material cutoff and slides GlowEnd along the bar. While charging, Value
 * drains to 0 and the player's charge stops. After a 0.5 delay the recharge refills it to 1. In
 * ReadyToFire, a mouse press on the bar calls Charge to begin again. The Red and Blue materials
 * swap with the state, and the idle one is cut off fully.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BoostFadeIn : JabSingleton<BoostFadeIn> 
{
	private enum ChargeState
	{
		IsCharging,
		IsRecharging,
		ReadyToFire
	}
	
	public UnityEngine.Camera ObjectCamera;
	public Material Mat;
	public Renderer BoostBody;
	public tk2dSprite GlowEnd;
	public Material Red, Blue;
	public Renderer BoostText;
	
	private Vector3 m_baseScale;
	private ChargeState m_state = ChargeState.IsRecharging;
	
	/// <summary>
	/// Strength of the 1.1x scale pulse. It is set to 1 on reaching ReadyToFire and decays at the
	/// end of Update.
	/// </summary>
	private float m_informCharge = 0f;
	
	/// <summary>
	/// Wait before refilling after a charge ends. Charge resets it to 0.5 so every recharge pauses
	/// again.
	/// </summary>
	private float m_chargeDelay = 0.5f;

	public float Value = 0.5f;

	public void Charge()
	{
		// Fills the gauge and clears both materials' cutoff before the Player is told to charge.
		m_chargeDelay = 0.5f;
		Value = 1f;
		m_state = ChargeState.IsCharging;
		
		Blue.SetFloat("_Cutoff", 0);
		Red.SetFloat("_Cutoff", 0);
		
		JabSingleton<Player>.Instance.Charge(true);
	}


	// Use this for initialization
	protected void Start () 
	{
		m_baseScale = LocalScale;
	}
	
	// Update is called once per frame
	protected void Update () 
	{
		Value = Mathf.Clamp(Value, 0f, 1f);
		
		// Cutoff is the empty fraction: Value 0.25 gives 0.75.
		Mat.SetFloat("_Cutoff",Mathf.Clamp(1  -  Value, 0f, 1f));
		
		
		Vector3 glowPos = GlowEnd.transform.localPosition;
		// The glow runs between plus and minus (bar width / 2.6 / z scale) in local x, so Value
		// 0.5 centres it.
		float minX = - (BoostBody.bounds.size.x / 2.6f / LocalScale.z);
		float maxX = (BoostBody.bounds.size.x / 2.6f / LocalScale.z);
		glowPos.x = JabMath.LinearInterpolate(minX, maxX, Value);
		GlowEnd.transform.localPosition = glowPos;
		
		Color c = Color.white;
		// Near either end the glow fades. Above 0.9 the interpolation factor is (1 - Value) * 10,
		// which is 0.5 at Value 0.95. Below 0.1 the factor is Value * 10.
		if(Value >= 0.9f)
		{
			c = GlowEnd.color;
			
			if(m_state == ChargeState.IsRecharging)
			{
				c.a = JabMath.LinearInterpolate(0, 1f, (1 - Value) * 10f);
			}
			else
			{
				c.a = JabMath.LinearInterpolate(0, 1f, (1 - Value) * 10f);
			}
			GlowEnd.color = c;
		}
		else if(Value <= 0.1f)
		{
			c = GlowEnd.color;
			c.a = JabMath.LinearInterpolate(0, 1f, Value * 10f);
			GlowEnd.color = c;
		}
		
		switch(m_state)
		{
			case ChargeState.IsCharging:
				Value = JabMath.LinearMoveTowardsDeltaTime(Value, 0, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
				
				c = GlowEnd.color;
				c.g = 0;
				c.b = 0;
				c.r = 1;
				GlowEnd.color = c;
				
				BoostText.material = Red;
				Mat = Red;
				
				// Once drained, the charge stops and recharge begins. m_chargeDelay still holds
				// the 0.5 set by Charge.
				if(Value == 0f)
				{	
					JabSingleton<Player>.Instance.StopCharge();
					m_state = ChargeState.IsRecharging;
				}
				
				Blue.SetFloat("_Cutoff", 1);
				
				break;
			
			case ChargeState.ReadyToFire:
				
				RaycastHit hit;
				// Fires only while the left button is held and its ray hits the bar collider
				// within 10000 units.
				if(Input.GetMouseButton(0) &&  BoostBody.collider.Raycast(ObjectCamera.ScreenPointToRay(Input.mousePosition), out hit, 10000f))
				{
					Charge();
				}
				
				c = GlowEnd.color;
				c.g = 1;
				c.b = 1;
				c.r = 1;
				GlowEnd.color = c;
				BoostText.material = Blue;
				Mat = Blue;
				
				Red.SetFloat("_Cutoff", 1);
				
				break;
			
			case ChargeState.IsRecharging:
				
				m_chargeDelay = JabMath.LinearMoveTowardsDeltaTime(m_chargeDelay, 0, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
				
				// Refill starts only after the delay has run out.
				if(m_chargeDelay == 0)
				{
					Value = JabMath.LinearMoveTowardsDeltaTime(Value, 1, JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
				
					c = GlowEnd.color;
					c.g = 1;
					c.b = 1;
					c.r = 1;
					GlowEnd.color = c;
				
					if(Value == 1)
					{
						m_state = ChargeState.ReadyToFire;
						m_informCharge = 1f;
					}
				}
				
				BoostText.material = Blue;
				Mat = Blue;
				
				Red.SetFloat("_Cutoff", 1);
				
				break;
		}
		
		if(m_informCharge > 0)
		{
			m_informCharge = JabMath.LinearMoveTowards(m_informCharge, 0, 1.5f);
			LocalScale = JabMath.LinearInterpolate(m_baseScale, m_baseScale * 1.1f, m_informCharge);
		}
	}
}
