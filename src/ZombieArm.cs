/*
 * A grabbing arm placed on the road, snapped to the floor and given a random spin. Its grab1 clip
 * stays frozen at the start until the player comes within 40 units. Then it plays at normal speed
 * and crossfades to grab2pingpong halfway through. A player who is neither charging nor invincible
 * and touches any listed child trigger, or the arm's own trigger, crashes toward the arm. It
 * removes itself on game reset.
 */
using UnityEngine;
using System.Collections;

public class ZombieArm : Enemy {
	public JabParentCollisionInform[] Colliders;
	protected override void Start() {
		animation.Play("grab1");
		// Speed 0 marks the untriggered state that Update checks for.
		animation["grab1"].time = 0.000001f;
		animation["grab1"].speed = 0;
		JabSingleton<GameManager>.Instance.OnGameReset += GameReset;
		foreach(JabParentCollisionInform c in Colliders){
			c.TriggerEntered += TriggerEnter;
		}
	}
	
	void GameReset(JabJect j,object o){
		Destroy(gameObject);
	}
	protected override void OnDestroy () {
		base.OnDestroy ();

		if(JabSingleton<GameManager>.IsAlive){
			JabSingleton<GameManager>.Instance.OnGameReset -= GameReset;
		}
	}
	void TriggerEnter(Collider _Col,JabParentCollisionInform _Me){
		
		if(!JabSingleton<Player>.Instance.IsCharging && !JabSingleton<Player>.Instance.IsInvincible&& _Col.GetComponent<Player>()){
			JabSingleton<Player>.Instance.Crash(Position - JabSingleton<Player>.Instance.Position);

		}
	}
	void OnTriggerEnter(Collider _Col){
		TriggerEnter(_Col,null);
	}
	IEnumerator ContinueSwing(){
		yield return new WaitForSeconds(animation["grab1"].length * 0.5f);
		animation.CrossFade("grab2pingpong");
	}
	protected override void Update() {
		base.Update();
		if((Position - JabSingleton<Player>.Instance.Position).magnitude < 40){
			// Setting the speed to 1 makes this block run once, so ContinueSwing starts only once.
			if(animation["grab1"].speed == 0){
				if(!animation.isPlaying)animation.Play();
				animation["grab1"].speed = 1;
				StartCoroutine(ContinueSwing());
			}
		}
	}
	public override void Place(PathOrbiter _Orbiter){
		
		base.Place(_Orbiter);
		// The arm is raised 30 units before the floor snap, so the snap starts from above.
		PosY += 30;
		JabSingleton<PushToFloor>.Instance.SetToFloor(base.gameObject,0.00001f);
		transform.Rotate(Vector3.up * Random.Range(0f,360f));
	}
}
