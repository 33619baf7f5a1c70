/*
 * A gib flung by the bike's motion. It starts with the bike's forward times the player's orbit
 * speed, plus random sideways and upward speed and a random spin. It is removed after 10 game
 * seconds, beyond 30 units from the player, or below y -50. Hitting the Bike also removes it after
 * spawning blood and smearing the lens.
 */
using UnityEngine;

public class ZombieBodyPart : RoadProp {

	protected override void Start () {
		base.Start ();
		Vector3 toAdd =  JabSingleton<Player>.Instance.BikeForward.forward*JabSingleton<Player>.Instance.Orbit.Speed;
		// A sideways push between -10 and 10 and a lift between 2 and 14 scatter the parts.
		toAdd += JabSingleton<Player>.Instance.BikeForward.right * JabMath.RandomFloatInRange(-10,10);
		toAdd.y += JabMath.RandomFloatInRange(2,14);
		rigidbody.velocity = toAdd;
		rigidbody.angularVelocity = JabMath.RandomVectorInRange(-13,13);
	}
	float m_lifeTimer = 10;
	public GameObject BloodEffect;
	
	void OnTriggerEnter(Collider _Col){

	}
	protected override void Update(){
		base.Update();
		m_lifeTimer -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
		if( (Position - JabSingleton<Player>.Instance.Position).magnitude > 30 || PosY < -50||m_lifeTimer< 0 ){
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision _Col){
		
		// Only the collider named "Bike" counts; other contacts just bounce.
		if(_Col.collider.name == "Bike"){

			(Instantiate(BloodEffect,Position,Quaternion.identity) as GameObject).transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;
			JabSingleton<BloodyLense>.Instance.AddBlood();
			Destroy(gameObject);
		}
	}
}
