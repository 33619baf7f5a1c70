/*
 * An enemy that rides its own PathOrbiter and runs along the path once the player is within 80
 * units. A player touching its child trigger while not charging makes it play "attack1" at triple
 * speed. CrashWhenDone then spawns a GroundSlam and sets m_attacked, so it attacks at most once.
 * ShotgunHit switches to HitReaction, which stalls the orbiter until the reaction clip ends.
 * Update moves the animated model onto the orbiter's side path every frame. Start and Update both
 * remove the object while a RivalBike exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Charger : Enemy {
	public Transform UpperBody;
	public Transform Head;
	public Transform ClavicalL;
	public Transform ClavicalR;
	public Transform Kneck;
	public Transform RightLeft;
	public Transform LeftLeg;
	public GameObject GroundSlam;
	
	ShotgunTarget m_target;
	bool m_attacked = false;
	PathOrbiter m_orbit;
	public Animation Anim;
	
	
	/// <summary>
	/// LateUpdate runs after animation is applied, so these scales override the clips: the upper
	/// body is set to 2, the legs are divided by 1.5 and the head by 2 from their current scale.
	/// </summary>
	void LateUpdate(){
		UpperBody.localScale = Vector3.one * 2;
		RightLeft.localScale /=1.5f;
		LeftLeg.localScale /=1.5f;
		Head.localScale /= 2f;
	}
	
	protected override void Update () {
		base.Update();
		if(JabSingleton<RivalBike>.IsAlive){
			Destroy(gameObject);
			return;
		}
		// While it reacts to a hit, the orbiter is held at a near-zero speed and the chase and
		// model repositioning are skipped.
		if(m_state == State.HitReaction){
			m_orbit.Speed = -0.00001f;
			return;
		}
		if(!m_attacked){
			// The chase starts within 80 units while MOVING and sets the speed to -8. The != -8
			// test stops this block from running again on every later frame.
			if((Position - JabSingleton<Player>.Instance.Position).magnitude < 80 && m_state == State.MOVING && m_orbit.Speed !=-8){
				
				if(!Anim.IsPlaying("run"))
					Anim.Play("run");
				
				m_orbit.Speed = -8;
			}
		}
		// The model is lifted 10 units above the side path, dropped onto the floor with a -0.51
		// offset, then turned to face along the path.
		Anim.transform.position = m_orbit.SidePathPosition + Vector3.up*10;
		JabSingleton<PushToFloor>.Instance.SetToFloor(Anim.gameObject,-0.51f);
		Anim.transform.forward = m_orbit.PathForward;
	}
	/// <summary>
	/// Copies the placing orbiter's connecter, path, alpha and side distance into this object's
	/// PathOrbiter. The orbiter starts almost still at -0.0001 until the chase begins.
	/// </summary>
	public override void Place(PathOrbiter _Orbiter){
		base.Place(_Orbiter);
		
		m_orbit = GetComponent<PathOrbiter>();
		m_orbit.Connecter = _Orbiter.Connecter;
		m_orbit.Path = _Orbiter.Path;
		m_orbit.SetAlpha(_Orbiter.Alpha);
		m_orbit.Speed = -0.0001f;
		m_orbit.SetSideDistance(_Orbiter.SideDistance);
		
	}
	enum State{MOVING,ATTACKING,HitReaction};
	State m_state;
		
	/// <summary>
	/// Player colliders that have already entered once. Any collider in this list is ignored on
	/// later trigger entries.
	/// </summary>
	List<Collider> m_collidersExploded = new List<Collider>();
	
	/// <summary>
	/// Handler for the child trigger, subscribed in Start.
	/// </summary>
	void TriggerEnter(Collider _Col,JabParentCollisionInform _O){
		if(m_state == State.HitReaction){
			return;
		}
		if(_Col.GetComponent<Player>() && m_state != State.ATTACKING  && !m_attacked){
			
			if( m_collidersExploded.IndexOf(_Col) >= 0){ //prevents double colliding
				return;
			}
			m_collidersExploded.Add(_Col);
			// A charging player is not attacked, but its collider was already recorded above, so
			// that same collider can never set off an attack later.
			if(!JabSingleton<Player>.Instance.IsCharging && m_state != State.HitReaction){
				Anim["attack1"].speed = 3;
				m_state = State.ATTACKING;
				if(!Anim.IsPlaying("attack1"))
					Anim.Play("attack1");
				
				StartCoroutine(CrashWhenDone());
				m_orbit.Speed = -0.0001f;
			}
		}
	}
	IEnumerator CrashWhenDone(){
		// Waits 60% of the clip's real duration. For example, a 1.5 s clip at speed 3 lasts 0.5 s,
		// so the wait is 0.3 s.
		yield return new WaitForSeconds( (Anim["attack1"].length/Anim["attack1"].speed)*0.6f );
		// The slam spawns 2.5 units behind the model's forward, is parented to this enemy and
		// faces against the path direction.
		GameObject slam = (GameObject)Instantiate(GroundSlam,Anim.transform.position + Anim.transform.forward*-2.5f,Quaternion.identity);
		slam.transform.parent = transform;
		slam.transform.forward = -m_orbit.PathForward;
		m_attacked = true;
		
		Anim.Play("idle3");
		m_state = State.MOVING;
	}
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
	protected override void Start() {
		base.Start();
		
		if(JabSingleton<RivalBike>.IsAlive){
			Destroy(gameObject);
			return;
		}
		
		// The first child, not the root, is registered as the shotgun target, with an upward
		// offset.
		m_target = JabSingleton<ShotgunTargetManager>.Instance.AddTarget(transform.GetChild(0).gameObject,Vector3.up);
		
		
		
		m_orbit = GetComponent<PathOrbiter>();
		
		
		Anim.Play("idle3");
		Anim.transform.localScale *= 2;
		transform.GetComponentInChildren<JabParentCollisionInform>().TriggerEntered += TriggerEnter;
		
	}
	
	public override void ShotgunHit(){
		StartCoroutine( HitReactionRoutine() );
	}
	/// <summary>
	/// If another state was set during the wait, it is kept. Otherwise the enemy returns to MOVING,
	/// which lets the chase test in Update run again.
	/// </summary>
	IEnumerator HitReactionRoutine(){

		m_state = State.HitReaction;
		Anim.Play("hitreaction");

		yield return new WaitForSeconds(Anim["hitreaction"].length);
		if(m_state == State.HitReaction){
			m_state = State.MOVING;
		}
	}
}
