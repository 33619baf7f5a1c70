/*
 * Scrolls this object vertically by dragging on its own collider. Each FixedUpdate raycasts the
 * mouse, and while a drag that began on this collider stays over it, the hit point's change since
 * the previous step becomes the velocity. Offset adds the velocity's y to LocalPosY on every step.
 * After release the velocity decays toward zero at a stop rate that grows toward 5. LowerOffset
 * and UpperOffset clamp the position.
 */
using UnityEngine;

public class ScrollArea : JabUIObj {

	public float LowerOffset=-5.0f;
	public float UpperOffset=5.0f;
	
	
	bool m_isFocused=false;
	
	bool m_mouseDownLastFrame=false;
	
	
	Vector3 m_velocityOnLetGo=Vector3.zero;
	Vector3 m_currentVelocity=Vector3.zero;
	
	
	float m_fAcceleratedStop=0.0f;
	
	
	Vector3 m_basePosition;
	Vector3 m_mousePosOnDown;
	
	protected override void MouseDown (Vector3 _Position)
	{
		
		m_mousePosOnDown=_Position;
	}
	
	protected override void MouseUp ()
	{
	}
	
	public void Offset(Vector3 dir)
	{
		LocalPosY+=dir.y;
	}
	
	
	
	protected void FixedUpdate()
	{
		RaycastHit Hit;
		
		// m_mouseDownLastFrame is only updated at the end of FixedUpdate, so this branch runs only
		// on the first step the button is held.
		if (Input.GetMouseButton(0)&&m_mouseDownLastFrame==false)// Is the mouse button just press
		{
			
			
			if(Physics.Raycast(ObjectCamera.ScreenPointToRay(Input.mousePosition) , out Hit , 1000000.0f)&&Hit.collider == this.collider)
			{
				
				
				m_isFocused=true;
			
				m_velocityOnLetGo=Hit.point-m_mousePosOnDown;
				
				m_mousePosOnDown=Hit.point;
				m_fAcceleratedStop=0;
			}
			
		}
		
		
		RaycastHit HitState;
		
		if(Input.GetMouseButton(0)&&m_isFocused&&Physics.Raycast(ObjectCamera.ScreenPointToRay(Input.mousePosition) , out HitState , 1000000.0f)&&HitState.collider == this.collider)
		{
		
			
			//Calculate velocity on position change
			m_velocityOnLetGo=HitState.point-m_mousePosOnDown;
				
			m_mousePosOnDown=HitState.point;
			m_fAcceleratedStop=0;
				
		}
		
		Offset(m_velocityOnLetGo);
		
		// The stop rate is reset to 0 on every dragged step, so decay only starts once the drag
		// stops updating the velocity.
		m_velocityOnLetGo=JabMath.LinearMoveTowardsDeltaTime(m_velocityOnLetGo , Vector3.zero , m_fAcceleratedStop * JabSingleton<JabTime>.Instance.FixedGameDeltaTime);
		
		
		m_fAcceleratedStop=JabMath.MoveTowardsTimeDelta(m_fAcceleratedStop , 5.0f , 5.0f*Mathf.Abs(m_velocityOnLetGo.y)*JabSingleton<JabTime>.Instance.FixedGameDeltaTime , 0.00001f);
		
		
		
		if(!Input.GetMouseButton(0))
		{
			m_isFocused=false;
		}
		
		
		// Clamping also zeroes the velocity, so a fling ends at the bound instead of pushing
		// against it.
		if(LocalPosY > (UpperOffset))
		{
			m_velocityOnLetGo=Vector3.zero;
			LocalPosY=UpperOffset;
		}
		else if(LocalPosY < (LowerOffset))
		{
			
			m_velocityOnLetGo=Vector3.zero;
			LocalPosY=LowerOffset;
		}
		
		m_mouseDownLastFrame=Input.GetMouseButton(0);
	}
	
	protected void Awake()
	{
		m_basePosition=LocalPosition;
	}

}
