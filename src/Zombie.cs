/*
 * A roadside zombie that picks a random male or female model, registers as a shotgun target and
 * stands mostly frozen. A bike or player-layer collision plays the death clip and removes it near
 * the clip's end. A shotgun hit spawns gibs, cash and blood and removes it. A nearby explosion
 * spawns blood and gibs and removes it. The static NumZombies counts live zombies that have
 * AdheredReservedCount set, rising in Start and falling in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class Zombie : Enemy {
	public CashWad Cash;
	bool m_isDying = false;
	public bool IsDying{
		get{
			return m_isDying;
		}
	}
	bool m_exploded = false;
	public AudioClip Hit;
	public GameObject MaleZombieHead;
	public GameObject FemaleZombieHead;
	public GameObject MaleZombieTorso;
	public GameObject FemaleZombieTorso;
	public GameObject ZombieArm;
	public GameObject[] MaleZombieModels;
	public GameObject[] FemaleZombieModels;
	bool m_isFemale;
	public GameObject Blood;
	ShotgunTarget m_target;
	public bool MakeSetToFloor;
	/// <summary>
	/// Set before Start for this zombie to be counted in NumZombies.
	/// </summary>
	public bool AdheredReservedCount{get;set;}
	 /// <summary>
	 /// Shared by all zombies and changed only in Start and OnDestroy.
	 /// </summary>
	 static int NumZombies = 0;
	
	void OnCollisionEnter(Collision _Col){
		if(_Col.collider.name == "Bike"||_Col.collider.gameObject.layer == LayerMask.NameToLayer("Player") ){
			// Once the zombie is dying or playing death, later collisions do nothing, so the hit
			// sound and blood happen once.
			if(!m_zombieAnim.IsPlaying("death") && !m_isDying){
				audio.PlayOneShot(Hit);
				m_isDying = true;
				// A spawn with randomChance 1 disables the animation, so it is turned back on for
				// the death clip.
				m_zombieAnim.enabled = true;
				
				m_zombieAnim.CrossFade("death");
				transform.forward = -(JabSingleton<Player>.Instance.Position - Position);
				// Removal is scheduled at 95% of the death clip, so a 2 s clip gives 1.9 s.
				StartCoroutine(DoneDying(m_zombieAnim["death"].length * 0.95f));
				JabSingleton<BloodyLense>.Instance.AddBlood();
				JabSingleton<Player>.Instance.ZombieHit();
			}
		}
	}
	public override void ShotgunHit(){
		// Dying zombies ignore further shots, so gibs and cash spawn only once.
		if(!m_isDying ){
			base.ShotgunHit();
			
			CreateGibs();
			
			CashWad cashWad = ((GameObject)Instantiate(Cash.gameObject,Position,Quaternion.identity)).GetComponent<CashWad>();
			cashWad.transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;
			// The cash is parented under TargetPopulate so it outlives this zombie, and it is
			// raised by 1.
			cashWad.PosY+= 1;
			// The blood goes where the collider was, before it is switched off.
			(Instantiate(Blood) as GameObject).transform.position = collider.bounds.center;
			collider.enabled = false;
			Destroy(rigidbody);
			m_isDying = true;
			m_zombieAnim.CrossFade("death");
			transform.forward = -(JabSingleton<Player>.Instance.Position - Position);
			
			StartCoroutine(DoneDying(m_zombieAnim["death"].length * 0.95f));
			
			// Only kills made through this method are counted.
			JabSingleton<GameSettings>.Instance.NumZombiesKilled ++;
			Destroy(gameObject);
		}
	}
	
	protected override void OnDestroy () {
		base.OnDestroy ();
		// Unhooks the tap handler so the target no longer calls into this zombie.
		if(m_target != null){
			m_target.OnTap -= Shotgun;
		}
		// Same condition as the increment in Start (a zombie that removes itself before the
		// increment clears the flag first), so the count stays balanced.
		if(AdheredReservedCount){
			NumZombies --;
		}
	}
	
	IEnumerator DoneDying(float _WaitTime){
		yield return new WaitForSeconds(_WaitTime);
		Destroy(gameObject);
	}
	void CreateStreaks(){
		// After subtracting 2, any non-positive count becomes 1; for example, a draw of 3 or less
		// gives 1 streak.
		int numStreaks = JabMath.RandomIntInRange(1,5);
		numStreaks-=2;
		if(numStreaks <= 0){
			numStreaks = 1;
		}
		for(int i = 0; i< numStreaks;i++){
		}
	}
	public override void ExplosionInVicinity(Vector3 _ExplosionPosition,float _ExplostionForce,float _ExplotionRadius){
		// m_exploded makes this run once even when several explosions reach the zombie.
		if(m_exploded){
			return;
		}
		m_exploded = true;
		CreateStreaks();
		m_isDying = true;
		GameObject blood = (Instantiate(Blood) as GameObject);
		blood.transform.position = collider.bounds.center;
		// Blood, like the gibs, goes under the zombie's parent, so it remains after this object is
		// destroyed.
		blood.transform.parent = transform.parent;
		CreateGibs();
		JabSingleton<BloodyLense>.Instance.AddBlood();
		Destroy(gameObject);
	}
	void CreateGibs(){
		// Head, torso and arm are rolled independently, and each spawns when its draw is 1. The
		// head and torso spawn at the collider centre, the arm at the zombie's position.
		if(JabMath.RandomIntInRange(0,2) == 1){
			GameObject headOrTorso;
			if(m_isFemale){
				headOrTorso = (Instantiate(FemaleZombieHead) as GameObject);
			}else{
				headOrTorso = (Instantiate(MaleZombieHead) as GameObject);
			}
			headOrTorso.transform.position = collider.bounds.center;
			headOrTorso.transform.parent = transform.parent;
		}if(JabMath.RandomIntInRange( 0,5 ) == 1){
			GameObject headOrTorso;
			if(m_isFemale){
				headOrTorso = (Instantiate(FemaleZombieTorso) as GameObject);
			}else{
				headOrTorso = (Instantiate(MaleZombieTorso) as GameObject);
			}
			headOrTorso.transform.position = collider.bounds.center;
			headOrTorso.transform.parent = transform.parent;
		}if(JabMath.RandomIntInRange( 0, 3 ) == 1){
			GameObject arm = (Instantiate(ZombieArm) as GameObject);
			arm.transform.position = Position;
			arm.transform.parent = transform.parent;
		}
	}
	
	/// <summary>
	/// Adapts the OnTap event signature to ShotgunHit.
	/// </summary>
	void Shotgun(JabJect j, object o){
		ShotgunHit();
	}
	protected override void Start() {
		base.Start();
		if(JabSingleton<RivalBike>.IsAlive){
			AdheredReservedCount = false;
			Destroy(gameObject);
			return;
		}
		// Unity's integer Random.Range excludes its maximum, so this removes about half of all
		// zombies.
		if(Random.Range(0,2) == 1){
			AdheredReservedCount = false;
			Destroy(gameObject);
			return;
		}
		m_target = JabSingleton<ShotgunTargetManager>.Instance.AddTarget(gameObject,Vector3.up);
		m_target.OnTap += Shotgun;
		if(AdheredReservedCount){
			NumZombies ++;
		}
		GameObject model = null;
		m_isFemale = JabMath.RandomIntInRange(0,2) == 1;
		if(m_isFemale){
			model = (GameObject)Instantiate( FemaleZombieModels[JabMath.RandomIntInRange(0,FemaleZombieModels.Length)] );
		}else{
			model = (GameObject)Instantiate( MaleZombieModels[JabMath.RandomIntInRange(0,MaleZombieModels.Length)] );
		}
		model.transform.parent = transform;
		model.transform.localPosition = Vector3.zero;
		
		
		// Snaps to the floor with no offset. A second snap with a tiny offset can follow when
		// MakeSetToFloor is on.
		JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject,0);
		m_zombieAnim = model.animation;
		// Rare variants: 0 starts a walk clip plus the circle walk in Update, and 1 disables the
		// animation entirely.
		int randomChance = JabMath.RandomIntInRange(0,200000);
		if(randomChance == 0){
			m_walkingInCircles = true;
			m_zombieAnim.CrossFade("walk" + JabMath.RandomIntInRange(1,3)  );
		}else if(randomChance == 1){
			m_zombieAnim.enabled  =false;
		}
		
		// A random heading flattened to the ground plane, so the zombie stays upright.
		Vector3 heading = JabMath.RandomVectorInRange(-1,1);
		heading.y = 0;
		transform.forward = heading;
		rigidbody.isKinematic = true;
		m_zombieAnim["attack1"].speed = 2;
		// idle1 is frozen at a random time between 0 and 5 s, so neighbouring zombies hold
		// different poses.
		m_zombieAnim["idle1"].time = Random.Range(0f,5f);
		m_zombieAnim["idle1"].speed = 0;
		// One bone influence per vertex lowers skinning cost.
		m_zombieAnim.GetComponentInChildren<SkinnedMeshRenderer>().quality = SkinQuality.Bone1;
		if(MakeSetToFloor){
			// If the floor snap reports failure, both the shotgun target and the zombie are
			// removed.
			if(!JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject,0.00001f)){
				Destroy(m_target.gameObject);
				Destroy(gameObject);
			}else{
				rigidbody.isKinematic = true;
			}
		}
	}
	float m_circleWalkTimer = 0;
	bool m_walkingInCircles = false;
	Animation m_zombieAnim;
	protected override void Update() {
		base.Update();
		if(!m_isDying){
			// Within 4 units it turns toward the direction pointing away from the player.
			if((Position - JabSingleton<Player>.Instance.Position).magnitude < 4){
				transform.forward = JabMath.LinearMoveTowards(transform.forward, (Position - JabSingleton<Player>.Instance.Position).normalized,50);
			}else if(m_walkingInCircles){
				m_circleWalkTimer += JabSingleton<JabTime >.Instance.TimeGameDeltaTime;
				// Circle walkers move along negative forward at 0.5 units per game second, and the
				// timer accumulates game time.
				Position += transform.forward * -JabSingleton<JabTime >.Instance.TimeGameDeltaTime*0.5f;
			}
		}
	}
}
