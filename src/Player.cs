/*
 * Drives the player's motorcycle along a track on each physics step. It steers a path orbiter's
 * side distance from keyboard, joypad, on-screen or tilt input, blends speed from a held boost and
 * a timed charge, and moves a CharacterController toward the orbiter's target point with its own
 * vertical handling for slopes, jumps and landings. Trigger events from the spawned bike's front,
 * side, horn and squisher areas fill the side-obstacle lists and settle hits with zombies,
 * wreckage and breakable parts. Health, the invincibility timer, the charge timer and the boost
 * reserve are shared state, and Crash ends the run. Start and OnRestart spawn a bike and wire it
 * up through ResynchPlayer, and kick and swing coroutines test the rival's side distance partway
 * through their clip.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Player : JabSingleton<Player>
{
	/// <summary>
	/// Clip names in Bike's Animation. IsSwinging, IsKicking, IsHoldingUpWeapon and the kick and
	/// swing coroutines all test by these names, so a renamed clip silently turns those checks
	/// false.
	/// </summary>
	private const string RightAttack = "swingright";
	private const string LeftAttack = "swingleft";
	private const string RightKick = "kickright";
	private const string LeftKick = "kickleft";
	private const string HoldUpWeaponAnim = "drive-act-2";
	
	/// <summary>
	/// While this button is held, DoUpdate raises m_speedUpTimer toward 1, which adds
	/// BaseBoostSpeed to the target speed.
	/// </summary>
	public SpeedUp SpeedUpButton;
	public float MoveSpeed = 10.0f;
	/// <summary>
	/// FixedUpdate sets this to 0 before DoUpdate runs, so as shown it adds nothing to the cruise
	/// target, and the airborne fall factor (AdditionalSpeed + 1) is 1.
	/// </summary>
	public float AdditionalSpeed = 50.0f;
	/// <summary>
	/// Starts at 5 and OnRestart puts it back to 5. Only ZombieHit crashes the bike when this
	/// reaches 0, so at 5 it takes five ordinary zombie hits.
	/// </summary>
	public int Health = 5;
	public GameObject Projectile;
	public Animation Bike;
	/// <summary>
	/// These are overwritten with the spawned bike's own areas in ResynchPlayer, which also
	/// subscribes the trigger handlers to them.
	/// </summary>
	public JabParentCollisionInform FrontArea,LeftArea,RightArea,ChargeHorn,Squisher;
	public BikerRagdoll Ragdoll;
	public BikerRagdollTempNoCollision CollideTimer;
	public AudioClip OnHit;
	public AudioClip CrashSfx;

	public DirectionMoveButton MoveLeft,MoveRight;
	public Transform BikeForward;

	/// <summary>
	/// Kicked adds one unit for a rival on the left side and removes one for a rival on the right.
	/// DoUpdate turns this into sideways motion and eases it back to zero.
	/// </summary>
	private float m_totalKickOffset;
	public AudioClip[] HoldUpWeaponSFX;
	/// <summary>
	/// Charge level in 0..1. Charge sets it to 1, TopUpCharge adds to it, and DoUpdate drains it
	/// and stops the charge at exactly 0.
	/// </summary>
	float m_chargeTimer = 0.0f;
	private SkinnedMeshRenderer[] m_childMeshes = null;
	private bool m_isSportBike;
	private PlayerBike m_bike;
	
	public float MaxSideDistance = 4.5f;
	/// <summary>
	/// Per-step displacement handed to CharacterController.Move. It is a distance for this step,
	/// not a velocity, and it is rebuilt at the start of each FixedUpdate.
	/// </summary>
	Vector3 move = Vector3.zero;
	/// <summary>
	/// Written by the IsGrounded getter and drawn by OnDrawGizmos, so the gizmo shows the last
	/// ground probe.
	/// </summary>
	Vector3 postodraw = Vector3.zero;
	Vector3 dirtodraw = Vector3.zero;
	/// <summary>
	/// Both hold per-step displacement. Crash divides m_lastVelocity by the fixed delta to get a
	/// per-second launch velocity.
	/// </summary>
	Vector3 m_lastPos = Vector3.zero;
	Vector3 m_lastVelocity = Vector3.zero;
	public Vector3 TESTROT = Vector3.zero;
	/// <summary>
	/// Zero until the first grounded raycast hits. A zero vector normalizes to zero, so
	/// IsGrounded's probe starts at the player's own position until then.
	/// </summary>
	Vector3 m_groundNormal = Vector3.zero;
	float m_currTurnRot;
	/// <summary>
	/// Colliders currently inside the front, left and right areas. A non-empty side list stops
	/// steering toward that side.
	/// </summary>
	List<Collider> m_frontSideIntersects = new List<Collider>();
	List<Collider> m_leftSideIntersects = new List<Collider>();
	List<Collider> m_rightSideIntersects = new List<Collider>();
	int m_nonGroundedCounter;
	bool m_isCrashing;
	int m_killStreak;
	
	Vector3 m_lastDirection = Vector3.forward;
	/// <summary>
	/// Starts high so IsCrushingZombies is false at spawn. Each airborne step resets it to 0, so
	/// the crush window opens on landing.
	/// </summary>
	float m_timeSinceLastLanding = 100.0f;
	private Renderer BikerRenderer;
	private Renderer MotorcycleRenderer;

	public Transform Hand, LeftArmRoot, UpperBodyRoot;

	public Player()
	{
	}
	
	/// <summary>
	/// Adds to whatever time is left rather than replacing it, so two quick calls give about 6
	/// seconds.
	/// </summary>
	public void MakeInvincible()
	{
		m_invincibleTimer += 3.0f;
	}
		
	/// <summary>
	/// DoUpdate counts this down in game time and forces the no-collide layer while it is positive.
	/// </summary>
	public float InvincibleTimer
	{
		get
		{
			return m_invincibleTimer;
		}	
		set
		{
			m_invincibleTimer = value;
		}
	}
	
	public void ForceVulnrable()
	{
		m_invincibleTimer = 0.0f;
	}

	/// <summary>
	/// Once Health is negative the kick is ignored entirely, though a call at 0 still drops it to
	/// -1 and no crash follows here. When rivals are on both sides, the left check wins.
	/// </summary>
	public void Kicked()
	{
		if( Health < 0 )
		{
			return;
		}

		Health -= 1;
		if( RivalBikeHere( m_leftSideIntersects ) )
		{
			m_totalKickOffset++;
		}
		else if( RivalBikeHere( m_rightSideIntersects ) )
		{
			m_totalKickOffset--;
		}
	}

	bool RivalBikeHere( List<Collider> _col )
	{
		foreach( Collider col in _col )
		{
			// Matches by layer alone, so any collider on the "Rival" layer counts, not only the
			// rival bike.
			if( col.gameObject.layer == LayerMask.NameToLayer( "Rival" ) )
			{
				return true;
			}
		}

		return false;
	}

	public float TiltSensitivity
	{
		get;
		set;
	}

	public bool IsCrushingZombies
	{
		get
		{
			// The landing timer grows by Time.fixedDeltaTime, so at a 0.02 s step this stays true
			// for the first five grounded steps after touching down.
			return ( m_timeSinceLastLanding < 0.1f );
		}
	}
	
	
	public bool TriggerBelongsToPlayer( Collider _Col )
	{
		// The Squisher area is left out, so its triggers are not counted as the player's.
		return (FrontArea.collider == _Col || LeftArea.collider == _Col || RightArea.collider == _Col || ChargeHorn.collider == _Col );
	}
	

#region ZOMBIECRASH

	/// <summary>
	/// Ignored during cutscenes. While charging, the hit counts as a kill and refills half the
	/// charge. In the crush window just after landing it costs nothing. Otherwise the cruise ramp
	/// drops to 0, the boost ramp is halved, one health is lost, and the bike crashes when health
	/// reaches 0.
	/// </summary>
	public void ZombieHit()
	{
		if( JabSingleton<GameManager>.Instance.IsInGameCutscene )
		{
			return;
		}

		if( IsCharging )
		{
			JabSingleton<GameSettings>.Instance.NumZombiesKilled++;
			TopUpCharge();
		}
		else if( !IsCrushingZombies )
		{
			m_moveUpTimer *= 0.0f;
			m_speedUpTimer *= 0.5f;
			JabSingleton<TutorialManager>.Instance.DoHealthTutorial();

			Health -= 1;

			if( Health <= 0 )
			{
				JabSingleton<JabberStats>.Instance.LogEvent( "DeathByZombieHit" , false );
				Crash( Vector3.zero );
			}
		}
	}
	
	#endregion
	
	#region SPEED
	/// <summary>
	/// With MoveSpeed 10, the base boost is 5, the charge boost 10 and MaxPossibleSpeed 25, which
	/// is the target DoUpdate aims for when both ramps are full while charging.
	/// </summary>
	public float BaseBoostSpeed
		{
		get
		{
			return 0.5f*MoveSpeed;
		}
	}
	
	public float ChargeBoostSpeed
	{
		get
		{
			return MoveSpeed;
		}
	}
	
	public float MaxPossibleSpeed
	{
		get
		{
			return MoveSpeed + ChargeBoostSpeed + BaseBoostSpeed;
		}
	}
	#endregion
	
	public void FuelUp()
	{
		BoostReserve++;
	}
	
	/// <summary>
	/// Reloaded from GameSettings.NumAvailableCharge by Start, OnRestart and OnPlay. FuelUp raises
	/// it for the current run only.
	/// </summary>
	public int BoostReserve
	{
		get;
		private set;
	}	
	
	/// <summary>
	/// Removes the handlers Start registered, but only while the GameManager singleton still
	/// exists.
	/// </summary>
	void OnDestroy()
	{
		if( JabSingleton<GameManager>.IsAlive )
		{
			JabSingleton<GameManager>.Instance.OnGameReset -= OnRestart;
			JabSingleton<GameManager>.Instance.OnMainMenu -= OnRestart;
		}
	}
	
	/// <summary>
	/// Crash starts this with 3 seconds, so the results screen follows the crash after that delay.
	/// </summary>
	IEnumerator ImpactTime( float _Time )
	{
		yield return new WaitForSeconds( _Time );
		JabSingleton<GameManager>.Instance.State = GameManager.GameState.Results;
	}
	
	public bool IsCrashing
	{
		get
		{ 
			return m_isCrashing;
		}
	}

	/// <summary>
	/// Only runs when no rival is alive. The sound is skipped if the audio source is already
	/// playing anything, and Random.Range with ints excludes the upper bound, so any clip in the
	/// array can be picked.
	/// </summary>
	public void HoldUpWeapon()
	{
		if( !JabSingleton<RivalBike>.IsAlive )
		{
			if (!audio.isPlaying) {
				audio.PlayOneShot( HoldUpWeaponSFX[ UnityEngine.Random.Range( 0, HoldUpWeaponSFX.Length ) ] );
			}
			Bike.Play( HoldUpWeaponAnim );
		}
	}

	IEnumerator WeaponHoldUp()
	{
		yield return new WaitForSeconds( Bike[HoldUpWeaponAnim].length );
		Bike.Play( "drive" );
	}
	
	/// <summary>
	/// Derived from the clip that is playing, so it turns false as soon as another clip replaces
	/// the hold-up animation.
	/// </summary>
	public bool IsHoldingUpWeapon
	{
		get
		{
			return Bike.IsPlaying( HoldUpWeaponAnim );
		}
	}
	
	//CHARGE
	public bool IsCharging
	{
		// Charging has no flag of its own. It is true while any of the three wheelie clips plays,
		// so StopCharge's cross-fade to "drive" is what ends it.
		get
		{
			return Bike.IsPlaying( "wheeliestart" ) || Bike.IsPlaying( "wheelieend" ) || Bike.IsPlaying( "wheelieduring" );
		}
	}
	
	/// <summary>
	/// Passing false (the squisher path) charges for free. Calling this while already charging
	/// restarts the timer and the wheelie start.
	/// </summary>
	public void Charge( bool _useReserve = true )
	{
		if( IsCrashing )
		{
			return;
		}

		if( (_useReserve && BoostReserve > 0) || !_useReserve )
		{
			StartCoroutine( DelayChargeTutorial() );
			if( _useReserve )
			{
				// The reserve is the saved tanks plus this run's fuel pickups (FuelUp raises only
				// BoostReserve); fuel is spent first, so the saved count falls only when the reserve
				// drops below it and never goes below zero.
				JabSingleton<GameSettings>.Instance.NumAvailableCharge = Mathf.Min( JabSingleton<GameSettings>.Instance.NumAvailableCharge, --BoostReserve );
			}
			// The horn trigger, charge camera and triple-speed wheelie start go together.
			// OnWheelFinishedStarting waits a third of the clip length to match that speed before
			// blending into the loop.
			m_chargeTimer = 1;
			ChargeHorn.gameObject.active = true;
			JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.ChargeCam;
			Bike[ "wheeliestart" ].speed = 3.0f;
			Bike.CrossFade("wheeliestart");
			StartCoroutine( OnWheelFinishedStarting() );
		}
	}
	
	IEnumerator DelayChargeTutorial()
	{
		yield return new WaitForSeconds( 0.5f );
		JabSingleton<TutorialManager>.Instance.DoChargeTutorial();
	}
	
	/// <summary>
	/// Clamped to 1, so 0.7 plus 0.5 gives 1, not 1.2.
	/// </summary>
	public void TopUpCharge( float _Val = 0.5f  )
	{
		m_chargeTimer = Mathf.Clamp( m_chargeTimer + _Val, 0.0f, 1.0f );
	}
	
	public float ChargeProp
	{
		get
		{
			return m_chargeTimer;
		}
	}
	
	public void StopCharge()
	{
		ChargeHorn.gameObject.active = false;
		JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.ChaseCam;
		Bike.CrossFade("drive");

		// Gives one second of invincibility after every charge ends.
		m_invincibleTimer = 1.0f;
	}
	
	
	/// <summary>
	/// Waits out the wheelie-end clip at its normal length, then returns to the drive clip.
	/// </summary>
	IEnumerator WheelieFinished()
	{
		yield return new WaitForSeconds( Bike[ "wheelieend" ].length/1.0f );
		Bike.Play( "drive" );
	}
	
	IEnumerator OnWheelFinishedStarting()
	{
		yield return new WaitForSeconds( Bike[ "wheeliestart" ].length/3.0f );
		Bike.CrossFade( "wheelieduring" );
	}
		
	/// <summary>
	/// Flips every child skinned mesh renderer on and off, then restarts itself through ReHolo, so
	/// the blinking goes on until the coroutines are stopped or the object is disabled.
	/// </summary>
	IEnumerator Holo()
	{
		yield return new WaitForSeconds( 0.001f );	
		foreach( SkinnedMeshRenderer r in m_childMeshes )
		{
			r.enabled = !r.enabled;
		}
		ReHolo();
	}
	
	void ReHolo()
	{
		StartCoroutine( Holo() );
	}

	/// <summary>
	/// The order matters here. The bike is parented under BikeForward before
	/// GetComponentsInChildren runs, so its meshes are included, and m_isSportBike and the
	/// renderers are set before UpdateMaterials reads them.
	/// </summary>
	public void ResynchPlayer( PlayerBike o )
	{
		//update references, bit silly having these here
		FrontArea = o.FrontArea;
		LeftArea = o.LeftArea;
		RightArea = o.RightArea;
		ChargeHorn = o.ChargeHorn;
		Squisher = o.Squisher;
		Ragdoll = o.Ragdoll;
		CollideTimer = o.CollideTimer;

		Bike = o.BikeAnim;
		Bike.transform.rotation = Quaternion.identity;

		// The bike is turned 180 degrees about up under BikeForward and lifted 0.1 units.
		o.transform.parent = BikeForward;
		o.LocalPosition = Vector3.up * 0.1f;
		o.transform.localRotation = Quaternion.Euler( Vector3.up*180.0f );

		// All five areas report entries and Squisher also reports stays. Only the left, right and
		// front areas report exits, so ChargeHorn and Squisher never remove anything through
		// TriggerLeft.
		FrontArea.TriggerEntered += TriggerEntered;
		LeftArea.TriggerEntered += TriggerEntered;
		RightArea.TriggerEntered += TriggerEntered;
		ChargeHorn.TriggerEntered += TriggerEntered;
		Squisher.TriggerEntered += TriggerEntered;
		Squisher.TriggerStay += TriggerStay;
		
		ChargeHorn.gameObject.active = false;
		LeftArea.TriggerLeft += TriggerLeft;
		RightArea.TriggerLeft += TriggerLeft;
		FrontArea.TriggerLeft += TriggerLeft;
		BikerRenderer = o.BikerBody;
		MotorcycleRenderer = o.Motorcycle;
		m_isSportBike = o.IsSportBike;
		m_childMeshes = GetComponentsInChildren<SkinnedMeshRenderer>();
		UpdateMaterials();
	}

	/// <summary>
	/// Registered as the game-reset and main-menu handler. It replaces the bike with a fresh copy
	/// of the chosen one and resets side position, health, obstacle lists and the boost reserve.
	/// </summary>
	public void OnRestart( JabJect j, object o )
	{
		//create new bike
		if( m_bike != null )
		{
			Destroy( m_bike.gameObject );
		}
		m_isCrashing = false;
		PlayerBike pb = ( Instantiate( JabSingleton<CustomizeScreen>.Instance.BikeToUse.gameObject ) as GameObject ).GetComponent<PlayerBike>();
		ResynchPlayer(pb);
		m_bike = pb;


		Orbit.SideDistance = 0.0f;
		Health = 5;
		m_leftSideIntersects.Clear();
		m_rightSideIntersects.Clear();
		m_frontSideIntersects.Clear();
		BoostReserve = JabSingleton<GameSettings>.Instance.NumAvailableCharge;
			
	}

	public void OnPlay()
	{
		BoostReserve = JabSingleton<GameSettings>.Instance.NumAvailableCharge;
	}
	
	float m_moveUpTimer;
	float m_speedUpTimer;
	float m_yaw;
	float m_fallTimer;
	float m_invincibleTimer;
	float m_pathYaw;
	public PathOrbiter Orbit;
	bool m_initialAlphaSet;
	CharacterController m_controller;
	/// <summary>
	/// Runs from FixedUpdate before the controller moves. It applies kick drift, handles crash
	/// focus, sets the collision layer and invincibility, drains the charge, sets the orbiter's
	/// speed, and reads steering input to move Orbit.SideDistance and pose the lean clips.
	/// </summary>
	protected void DoUpdate()
	{
		// Destroyed colliders never send TriggerLeft, so null entries are purged here. Setting i
		// to -1 restarts the scan at index 0 after each removal.
		for( int i = 0; i< m_rightSideIntersects.Count; ++i )
		{
			if( m_rightSideIntersects[i] == null )
			{
				m_rightSideIntersects.RemoveAt( i );
				i = -1;
			}
		}
		
		for( int i = 0; i< m_leftSideIntersects.Count; ++i )
		{
			if( m_leftSideIntersects[i] == null )
			{
				m_leftSideIntersects.RemoveAt( i );
				i = -1;
			}
		}
			
		for( int i = 0; i< m_frontSideIntersects.Count; ++i )
		{
			if( m_frontSideIntersects[i] == null )
			{
				m_frontSideIntersects.RemoveAt( i );
				i = -1;
			}
		}

		//Get kick force
		// Each kick adds or removes one unit of offset, which pushes the bike sideways at 15 units
		// per second per unit. The offset then decays toward zero at 3 per second, so a single
		// kick fades out after about a third of a second.
		float kickSpeed = 15.0f * m_totalKickOffset;
		float kickDelta = kickSpeed * JabSingleton<JabTime>.Instance.FixedGameDeltaTime;
		Orbit.SideDistance += kickDelta;

		// The kick drift can push past the steering limit, so SideDistance is clamped to
		// ±MaxSideDistance here.
		if( Orbit.SideDistance > MaxSideDistance )
		{
			Orbit.SideDistance = MaxSideDistance;
		}
		else if( Orbit.SideDistance < -MaxSideDistance )
		{
			Orbit.SideDistance = -MaxSideDistance;
		}
		m_totalKickOffset = JabMath.LinearMoveTowardsDeltaTime( m_totalKickOffset, 0.0f, JabSingleton<JabTime>.Instance.FixedGameDeltaTime * 3.0f );
		
		// During crash focus, invincibility is pinned at 2 seconds each step. Once the bike is
		// crashing, everything below, including speed, steering and charge drain, is skipped.
		if( JabSingleton<GameManager>.Instance.FocusOnCrash || IsCrashing )
		{
			//Do nothing until focused on crash
			if( JabSingleton<GameManager>.Instance.FocusOnCrash )
			{
				m_invincibleTimer = 2.0f;
			}
			if( IsCrashing )
			{
				return;
			}
		}
		
		if( !IsCharging )
		{
			// The kill streak only lasts for one charge. The engine pitch eases toward 1 normally
			// and 1.2 while charging.
			m_killStreak = 0;
			audio.pitch = JabMath.LinearMoveTowardsDeltaTime( audio.pitch, 1 , JabSingleton<JabTime>.Instance.TimeGameDeltaTime*5.0f );
		}
		else
		{
			audio.pitch = JabMath.LinearMoveTowardsDeltaTime( audio.pitch, 1.2f, JabSingleton<JabTime>.Instance.TimeGameDeltaTime*5.0f );
		}

		// One-time placement on the first step that has a path. The orbiter is set to alpha 0.5,
		// and the player is lifted 100 units and then dropped to the floor at half the controller
		// height.
		if( !m_initialAlphaSet && Orbit.Path != null )
		{
			Orbit.SetAlpha( 0.5f );
			m_initialAlphaSet = true;
			PosY += 100;
			JabSingleton<PushToFloor>.Instance.SetToFloor( gameObject, m_controller.height/2 );
		}
		
		// Swinging or charging puts the player on the no-collide layer, and the "Player" layer
		// comes back only if that layer is the current one. The invincibility check below runs
		// afterwards, so it overrides this on every step while time remains.
		if( Bike.IsPlaying( RightAttack ) || Bike.IsPlaying( LeftAttack ) || IsCharging )
		{
			if( gameObject.layer != LayerMask.NameToLayer( "Player_Brick_NoCollide" ) )
			{
				gameObject.layer = LayerMask.NameToLayer( "Player_Brick_NoCollide" );
			}
		}	
		else
		{
			if( gameObject.layer == LayerMask.NameToLayer( "Player_Brick_NoCollide" ) )
			{
				gameObject.layer = LayerMask.NameToLayer( "Player" );
			}	
		}
		
		if( m_invincibleTimer > 0.0f )
		{
			gameObject.layer = LayerMask.NameToLayer( "Player_Brick_NoCollide" );
			m_invincibleTimer -= JabSingleton<JabTime>.Instance.TimeGameDeltaTime;
		}

		// The upgrade level runs from 0 to 1 and maps the drain rate from 1 down to 0.3. A fully
		// upgraded charge therefore lasts about 3.3 times as long.
		float volMul = JabMath.LinearInterpolate( 1.0f, 0.3f , JabSingleton<GameSettings>.Instance.GetUpgradeProp(UpgradeTypes.UpgradeEnum.ChargeVolume) );
		m_chargeTimer = JabMath.LinearMoveTowardsDeltaTime(m_chargeTimer, 0.0f, JabSingleton<JabTime>.Instance.FixedGameDeltaTime*volMul);
		if( IsCharging && m_chargeTimer == 0.0f )
		{
			StopCharge();
		}

		//Add additional speed if held
		if( SpeedUpButton.IsDown )
		{
			m_speedUpTimer = JabMath.LinearMoveTowards( m_speedUpTimer , 1.0f, 5.0f);
		}
		else if( IsCharging )
		{
			m_speedUpTimer = JabMath.MoveTowards( m_speedUpTimer , 1.0f, 10.0f, 0.0f);
		}
		else
		{
			m_speedUpTimer = JabMath.LinearMoveTowards( m_speedUpTimer , 0.0f, 5.0f);
		}
		// Ramps back up after ZombieHit zeroes it, so a hit briefly takes away the cruise speed.
		m_moveUpTimer = JabMath.LinearMoveTowards( m_moveUpTimer , 1.0f, 1.0f );
		float MaxBoost = ChargeBoostSpeed;

		if( IsCharging == false )
		{
			MaxBoost = 0.0f;
		}

		// Target speed = lerp(0, MoveSpeed + AdditionalSpeed, moveUp) + lerp(0, BaseBoost +
		// chargeBoost, speedUp). With MoveSpeed 10 and both ramps at 1, the target is 25 while
		// charging and 15 when only boosting.
		Orbit.Speed = JabMath.MoveTowards( 
			Orbit.Speed, 
			JabMath.LinearInterpolate( 0, MoveSpeed + AdditionalSpeed, m_moveUpTimer) + JabMath.LinearInterpolate( 0.0f, BaseBoostSpeed + MaxBoost, m_speedUpTimer),5.0f,0.0000001f);

		//Get input
		if( JabSingleton<GameManager>.Instance.State == GameManager.GameState.InGame )
		{
			float targetYaw = 0.0f;
			// Steering input is ignored during the rival's intro cinematic.
			if( JabSingleton<RivalBike>.IsAlive == false || JabSingleton<RivalBike>.Instance.IsInIntroCinematic == false )
			{
								
				// Input priority runs: arrow keys, then a custom controller, then on-screen
				// buttons, then device tilt. Only the on-screen branch clears the move speed when
				// nothing is pressed.
				if( Input.GetKey( KeyCode.RightArrow ) )	
				{
					m_sideDistanceMoveSpeed = 10.0f;
					targetYaw = 1.0f;
				}	
				else if( Input.GetKey( KeyCode.LeftArrow ) )	
				{
					m_sideDistanceMoveSpeed = -10.0f;
					targetYaw = -1.0f;
				}
				else
				{
					if( JabSingleton<JabInput>.Instance.CustomControllerConnected )
					{
						float tilt = JabSingleton<JabInput>.Instance.Joypad_Tilt.x;
						targetYaw = tilt;
						m_sideDistanceMoveSpeed = 10.0f * tilt;
					}
					else if( JabSingleton<GameSettings>.Instance.DoOnScreenControls )
					{
						if( MoveLeft.IsPressed )
						{
							targetYaw = -0.5f;
							m_sideDistanceMoveSpeed = -7.0f * TiltSensitivity;
						}
						else if( MoveRight.IsPressed )
						{
							targetYaw = 0.5f;
							m_sideDistanceMoveSpeed = 7.0f * TiltSensitivity;
						}
						else
						{
							m_sideDistanceMoveSpeed = 0.0f;
						}
					}
					else
					{
						//Tilt Controls
						float val = JabInput.Tilt.y;
						// Example with sensitivity 1 and tilt y 0.2: the target yaw is -0.4 and
						// the side speed is -7, which steers left.
						targetYaw = -val*2.0f*TiltSensitivity;
						m_sideDistanceMoveSpeed = 35.0f * -val*TiltSensitivity;
					}
				}

				// Steering toward a side is allowed only when that side's obstacle list is empty.
				if( ( !SomethingOnRight && m_sideDistanceMoveSpeed > 0.0f ) || ( !SomethingOnLeft && m_sideDistanceMoveSpeed < 0.0f ) )
				{
					if( m_sideDistanceMoveSpeed != 0.0f && JabSingleton<RivalBike>.IsAlive && !JabSingleton<RivalBike>.Instance.IsCrashing && JabSingleton<RivalBike>.Instance.Orbiter != null )
					{					
						// When the player and a live rival are on the same side of centre, moving
						// further toward that side is cancelled. The yaw still eases toward the
						// input.
						if( Orbit.SideDistance < 0 && JabSingleton<RivalBike>.Instance.Orbiter.SideDistance < 0 && m_sideDistanceMoveSpeed < 0.0f )
						{
							m_sideDistanceMoveSpeed = 0.0f;
						}
						else if( Orbit.SideDistance > 0 && JabSingleton<RivalBike>.Instance.Orbiter.SideDistance > 0 && m_sideDistanceMoveSpeed > 0.0f )
						{
							m_sideDistanceMoveSpeed = 0.0f;
						}
					}
					if( m_sideDistanceMoveSpeed > 0.0f )
					{
						Orbit.SideDistance = JabMath.LinearMoveTowards( Orbit.SideDistance, MaxSideDistance, Mathf.Abs( m_sideDistanceMoveSpeed ) );
					}
					else if( m_sideDistanceMoveSpeed < 0.0f )
					{
						Orbit.SideDistance = JabMath.LinearMoveTowards( Orbit.SideDistance, -MaxSideDistance, Mathf.Abs( m_sideDistanceMoveSpeed ) );
					}


					m_yaw = JabMath.MoveTowards( m_yaw, targetYaw, 6.0f, 0.000001f );
				}
				else
				{
					m_yaw = JabMath.MoveTowards( m_yaw, 0.0f, 6.0f, 0.00001f );
				}

			}
			else
			{
				m_yaw = JabMath.MoveTowards( m_yaw, 0.0f, 6.0f, 0.00001f );

			}

			string currentDirection = string.Empty;
			//Animate
			m_currentYaw = m_yaw;
			if( m_yaw > 0.0f )
			{
				currentDirection = "right";
			}
			else if( m_yaw < 0.0f )
			{
				currentDirection = "left";
			}
			
			// The lean clips run at speed 0 and act as poses scrubbed by time. A yaw of 0.6 sets
			// the clip time to 0.6, or 0.3 on a sport bike.
			Bike[ "left" ].speed = 0.0f;
			Bike[ "right" ].speed = 0.0f;
			if( !IsCharging )
			{
				if( !Bike.IsPlaying( RightAttack ) && !Bike.IsPlaying( LeftAttack ) && !Bike.IsPlaying( RightKick ) && !Bike.IsPlaying( LeftKick ) )
				{
					if( m_currentYaw != 0.0f && !Bike.IsPlaying( currentDirection ) )
					{
						Bike.Play( currentDirection );
					}
					if( m_currentYaw == 0.0f && !Bike.IsPlaying( "drive" ) )
					{
						Bike.CrossFade( "drive" );
					}
					else if( m_currentYaw != 0.0f )
					{
						if( m_bike.IsSportBike )
						{
							Bike[currentDirection].time = Mathf.Abs(m_currentYaw*0.5f);
						}
						else
						{
							Bike[currentDirection].time = Mathf.Abs( m_currentYaw );
						}
					}
				}
			}
			else
			{
				// While charging the wheelie clips own the bike, so no lean is applied.
				m_currentYaw = 0.0f;
			}
			

		}
	}
	
	public float FallTimer
	{
		get
		{
			return m_fallTimer;
		}
	}

	float m_sideDistanceMoveSpeed = 0.0f;
	float m_currentYaw;

	void FixedUpdate()
	{
		// Reset on every step before DoUpdate reads it.
		AdditionalSpeed = 0;
		DoUpdate();

		UpdateKick();
		
		//HACK, but this probably shouldn't ever happen anyway
		if( !Physics.Raycast( Position + Vector3.up, Vector3.down, 100.0f, 1<<LayerMask.NameToLayer( "RunningFloor" ) ) )
		{
			PosY = Orbit.SidePathPosition.y + 50;
			JabSingleton<PushToFloor>.Instance.SetToFloor( gameObject, m_controller.height/2 );
		}
			
		if( IsCrashing )
		{
			return;
		}
		
		// Only the horizontal offset to the orbiter's target is kept at first. The vertical part
		// is worked out below.
		move = Orbit.SidePathPosition - Position;
		move.y = 0;
		
		if( m_controller.isGrounded )
		{

			if( JabSingleton<GameCam>.Instance.TargetCamera == JabSingleton<GameCam>.Instance.JumpCamera )
			{
				JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.ChaseCam;
			}
			// On a slope the cross product's y gives the climb for this step. Any downhill value
			// is replaced by -2 to keep the controller pressed onto the surface.
			Vector3 slopeVal = Vector3.Cross( BikeForward.right, m_groundNormal );
			move.y = slopeVal.y;
			if( slopeVal.y < 0.0f )
			{
				move.y = -2.0f;
			}
		}
		
		if( !IsGrounded )
		{
			JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.JumpCamera;
			m_timeSinceLastLanding = 0.0f;
			// In the air the fall step grows each step. With a 0.02 fixed delta it drops by 0.012
			// per step and passes -0.2 after about 17 steps, which triggers the stomp tutorial.
			m_fallTimer += -JabSingleton<JabTime>.Instance.FixedGameDeltaTime*0.6f*(AdditionalSpeed+1.0f);
			if( m_fallTimer < -0.2f )
			{
				JabSingleton<TutorialManager>.Instance.DoStompTutorial();
			}
			move.y = m_fallTimer;
		}
		else
		{
			m_timeSinceLastLanding += Time.fixedDeltaTime;
			// On the ground the fall value is the controller's vertical speed over one step,
			// floored at 0. A downward speed then gives move.y = -1 - 1 = -2.
			m_fallTimer = m_controller.velocity.y*JabSingleton<JabTime>.Instance.FixedGameDeltaTime;
			if( m_fallTimer < 0.0f  )
			{
				m_fallTimer = 0.0f;
			}
			
			if( m_controller.velocity.y > 0.0f )
			{
				move.y = 0.0f;
			}
			
			if( m_controller.velocity.y < 0.0f )
			{
				move.y = -1.0f;
			}
			
			if( m_fallTimer <= 0.0f )
			{
				move.y -= 1.0f;
			}
		}
		
		BikeForward.forward = Orbit.PathForward.normalized;
		m_controller.Move( move );
				
		// When the controller covered less than half the orbiter's per-step distance, the orbiter
		// is re-seated at the nearest point on the path shape. The player position goes in as
		// shape-local coordinates.
		if( m_controller.velocity.magnitude < Orbit.Speed*0.5f*JabSingleton<JabTime>.Instance.FixedGameDeltaTime )
		{
			MegaShape shape = Orbit.Path.Shape;
			int closest = 0;
			float pos = 0.0f;
			Vector3 closestPosition = Vector3.zero;
			shape.FindNearestPoint( shape.transform.InverseTransformPoint( Position ), 10, ref closest, ref closestPosition, ref pos );
			Orbit.SetAlpha( pos );
		}
				
		Vector3 currentDirection = Position - m_lastPos;
		currentDirection.y = 0.0f;
		m_lastDirection.y = 0.0f;
		currentDirection.Normalize();
		m_lastDirection.Normalize();
		// The y of the cross product between last and current heading is positive or negative by
		// turn direction, and it sets the target for m_pathYaw.
		m_pathYaw = JabMath.LinearMoveTowardsDeltaTime( m_pathYaw, Vector3.Cross( m_lastDirection, currentDirection ).y*2000.0f*0.015f, JabSingleton<JabTime>.Instance.FixedGameDeltaTime*30.0f*0.01f );
		
		if( IsGrounded  )
		{
			if( IsGrounded == false )
			{
				m_nonGroundedCounter++;
			}
			else
			{
				m_nonGroundedCounter = 0;
			}
			RaycastHit hit;
			
			// The ground normal is sampled along the bike's own up axis. The bike's forward is
			// then blended toward the slope-aligned direction, less this step's horizontal move.
			if( Physics.Raycast( new Ray( Position + Bike.transform.up, -Bike.transform.up ), out hit, 10000.0f, 1 << LayerMask.NameToLayer( "RunningFloor" ) ) )
			{
				m_groundNormal = hit.normal;
				Vector3 relCross = Vector3.Cross( m_groundNormal, BikeForward.right );
				relCross.x -= move.x;
				relCross.z -= move.z;
				Bike.transform.forward = JabMath.LinearInterpolateTo( Bike.transform.forward, relCross,  Time.fixedDeltaTime * 10.0f );
				
				float wantedRot = 0;
				if( Input.GetKey( KeyCode.RightArrow ) )	
				{
					wantedRot = 30;
				}	
				else if( Input.GetKey( KeyCode.LeftArrow ) )	
				{
					wantedRot = -30;
				}
				else
				{
					wantedRot = 0.0f;
				}
				wantedRot = 0.0f;
				m_currTurnRot = JabMath.LinearMoveTowardsDeltaTime( m_currTurnRot, wantedRot, JabSingleton<JabTime>.Instance.FixedGameDeltaTime*20.0f );
			}
		}
		else
		{
			// In the air the bike's forward eases toward the reverse of the last step's motion
			// with its y set to 0.3.
			Vector3 v = m_lastVelocity;
			v.y = 0.3f;
			Bike.transform.forward = JabMath.LinearMoveTowardsDeltaTime( Bike.transform.forward, -v.normalized, JabSingleton<JabTime>.Instance.FixedGameDeltaTime*2.0f);
		}
		// Stored after the move, so the next step and Crash see this step's actual displacement.
		m_lastVelocity = Position - m_lastPos;
		m_lastPos = Position;
		m_lastDirection = currentDirection;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawRay( postodraw, dirtodraw );
		
	}
	
	/// <summary>
	/// The getter has side effects: each call updates the gizmo fields. It casts straight down from
	/// half the controller height along the ground normal, for 1.5 heights, against RunningFloor. A
	/// height of 2 starts the ray 1 unit up and gives a length of 3.
	/// </summary>
	public bool IsGrounded
	{
		get
		{
			postodraw = transform.TransformPoint( m_controller.center);
			dirtodraw = -m_groundNormal.normalized;
			return Physics.Raycast( new Ray( Position + m_groundNormal.normalized*m_controller.height/2.0f, Vector3.down ), m_controller.height*1.5f, 1<<LayerMask.NameToLayer( "RunningFloor" ) );
		}
	}
	
	void LateUpdate()
	{
	}
	
	/// <summary>
	/// Runs once per life because m_isCrashing latches until OnRestart. It commits cash, schedules
	/// results after 3 seconds, launches the ragdoll, zeroes speed and ammo, and stores a new
	/// distance record.
	/// </summary>
	public void Crash( Vector3 _Force )
	{
		if( !IsCrashing )
		{
			m_isCrashing = true;
			audio.PlayOneShot( CrashSfx );
			JabSingleton<Cash>.Instance.CommitCash();
			StartCoroutine( ImpactTime( 3.0f ) );
			if( _Force == Vector3.zero )
			{
				// With no force given, a random side is picked and a target is asked for on that
				// side. A zero vector means none was found, so the other side is tried.
				Vector3 dir = BikeForward.right;
				if( JabMath.RandomIntInRange( 1, 2 ) == 1 ) 
				{
					dir *= -1.0f;
				}
				else
				{
					print( "OH" );
				}
				
				Vector3 target = JabSingleton<RivalHitTargets>.Instance.BestTarget( Position, Orbit.PathForward.normalized, dir );
				
				if( target == Vector3.zero )
				{
					//backup
					dir *= -1.0f;
					target = JabSingleton<RivalHitTargets>.Instance.BestTarget( Position, Orbit.PathForward.normalized, dir );
				}
			
				Vector3 force = m_lastVelocity/JabSingleton<JabTime>.Instance.FixedGameDeltaTime + Vector3.up*JabMath.RandomFloatInRange( 4.0f, 6.0f );
				float timer = 3.0f;

				if( target != Vector3.zero )
				{
					// Launch toward a target within 60 units. The horizontal speed is dist/2 ×
					// (Orbit.Speed × 1.85 / dist) = 0.925 × Orbit.Speed, whatever the distance.
					// Example: Speed 20 and dist 40 give 18.5 along the target and 9.81 / 0.925 ≈
					// 10.6 up. Orbit.Speed is read before it is zeroed below.
					if( (Position - target).magnitude < 60.0f )
					{
						float speed = Orbit.Speed/(target - Position).magnitude;
						speed *= 1.85f;
						float vel = (target - Position).magnitude/2.0f*speed;
						float forcey = -Physics.gravity.y/speed;
						timer = 0.0f;
						force = (target-Position).normalized*vel + Vector3.up*forcey;
					}
				}
				Ragdoll.MakeRagdoll( force, timer );
			}
			else
			{
				Ragdoll.MakeRagdoll( _Force, 3.0f );
			}
			CollideTimer.BeginTimer( 0.2f );
			
			Orbit.Speed = 0.0f;
			
			//Disable the gun
			JabSingleton<ShotgunArm>.Instance.Ammo = 0;
			
			audio.Pause();

			//Set Max Distance
			if( PlayerPrefs.GetFloat( GameSettings.LongestDistanceTravelled) < JabSingleton<DistanceCounter>.Instance.DistanceTravelled )
			{
				PlayerPrefs.SetFloat( GameSettings.LongestDistanceTravelled, JabSingleton<DistanceCounter>.Instance.DistanceTravelled );
			}	
		}
	}
	
	IEnumerator RagdollMode( float _WaitTime )
	{
		yield return new WaitForSeconds( _WaitTime );
		Ragdoll.MakeRagdoll( BikeForward.forward*10.0f, 3.0f );
	}
	
	
	public bool SomethingOnLeft
	{
		get
		{
			// Both lists only take wreckage, the rival bike, or Rival-layer colliders, so only
			// these block steering.
			return m_leftSideIntersects.Count > 0;
		}
	}
	
	public bool SomethingOnRight
	{
		get
		{
			return m_rightSideIntersects.Count > 0;
		}
	}

	void OnControllerColliderHit( ControllerColliderHit _hit )
	{
	}

	/// <summary>
	/// ChargeHorn counts as a front area. Front hits are ignored during crash focus. Wreckage
	/// crashes the bike unless it is charging or invincible, and a live zombie counts as a hit
	/// unless the player is invincible.
	/// </summary>
	void TriggerEntered( Collider _Col, JabParentCollisionInform _Me )
	{
		
		//check if area is front area
		if( IsFrontArea(_Me) )
		{
			if( _Col.GetComponent<ZombieCardboard>() )
			{
				_Col.GetComponent<ZombieCardboard>().ShotgunHit();
			}

			m_frontSideIntersects.Add( _Col );
		
			if( JabSingleton<GameManager>.Instance.FocusOnCrash == false )
			{
				if( _Col.GetComponent<RoadWreckage>() && !IsCharging && m_invincibleTimer <= 0.0f )
				{
					JabSingleton<JabberStats>.Instance.LogEvent( "DeathByHit: " + _Col.name, false );
					Crash(Vector3.zero);
				}
				else if( _Col.GetComponent<Zombie>() && m_invincibleTimer <= 0.0f && _Col.GetComponent<Zombie>().IsDying == false ) 
				{
					
					ZombieHit();
					if( IsCharging )
					{
						// The cash paid equals the streak, so three zombies in one charge pay 1 +
						// 2 + 3 = 6.
						m_killStreak++;
						JabSingleton<Cash>.Instance.AddCash( m_killStreak );
						JabSingleton<Cash>.Instance.MakeCashScoreInst( m_killStreak, _Col.transform );
					}
					
					_Col.GetComponent<Zombie>().ExplosionInVicinity( Position, 10.0f, 5.0f );
				}
				else if( _Col.GetComponent<DestroyablePartSegment>() )
				{
					DestroyablePartSegment part = _Col.GetComponent<DestroyablePartSegment>();
					// A breakable part is given rigid physics and thrown sideways at 5 to 10
					// units, with a random chance of the opposite side and a small upward push.
					part.Rigidize( Position - BikeForward.forward*3.0f );
					Vector3 dir = BikeForward.right*JabMath.RandomFloatInRange(5.0f, 10.0f );
					if( JabMath.RandomIntInRange( 1, 3 ) == 2 )
					{
						dir *= -1.0f;
					}
					part.rigidbody.velocity += dir + Vector3.up*JabMath.RandomFloatInRange( 0.0f, 3.0f );
				}
			}
			
			
			if( _Me == ChargeHorn )
			{
				if( _Col.GetComponent<Zombie>() != null && IsCharging )
				{
					_Col.GetComponent<Zombie>().ExplosionInVicinity( Position, 10.0f, 5.0f );
				}
			}
		
		}

		if( _Col.GetComponent<RoadWreckage>() || _Col.GetComponent<RivalBike>() || _Col.gameObject.layer == LayerMask.NameToLayer("Rival") )
		{
			if( _Me == LeftArea )
			{
				m_leftSideIntersects.Add( _Col );
			}
			else if( _Me == RightArea )
			{
				m_rightSideIntersects.Add( _Col );
			}
		}
		
		// During the landing crush window a zombie under the bike explodes with a larger radius
		// and starts a free charge. TriggerStay repeats this for zombies already inside the area
		// when the bike lands.
		if( _Me == Squisher &&  IsCrushingZombies )
		{
			if( _Col.GetComponent<Zombie>() )
			{
				_Col.GetComponent<Zombie>().ExplosionInVicinity( Position, 30.0f, 10.0f );
				Charge( false );
			}
		}
	}
	
	void TriggerStay( Collider _Col, JabParentCollisionInform _Me )
	{
		if( _Me == Squisher &&  IsCrushingZombies )
		{
			if( _Col.GetComponent<Zombie>() )
			{
				_Col.GetComponent<Zombie>().ExplosionInVicinity( Position, 30.0f, 10.0f );
				Charge( false );
			}
		}
	}

	/// <summary>
	/// Called from outside. It drops the collider from all three lists so a crashing rival stops
	/// blocking steering and stops deciding kick drift.
	/// </summary>
	public void RivalCrashing( Collider _Col )
	{
		m_leftSideIntersects.Remove( _Col );
		m_rightSideIntersects.Remove( _Col );
		m_frontSideIntersects.Remove( _Col );
	}

	public void TriggerLeft( Collider _Col, JabParentCollisionInform _Me )
	{
		if( _Me == LeftArea )
		{
			m_leftSideIntersects.Remove( _Col );
		}
		else if( _Me == RightArea )
		{
			m_rightSideIntersects.Remove( _Col );
		}
		else if( _Me == FrontArea )
		{
			m_frontSideIntersects.Remove( _Col );
		}
	}
	
	/// <summary>
	/// m_bike is set before ResynchPlayer here, while OnRestart sets it after. The controller is
	/// fetched afterwards, and ResynchPlayer does not read it.
	/// </summary>
	protected void Start()
	{
		Player.Instance.BoostReserve = JabSingleton<GameSettings>.Instance.NumAvailableCharge;
		JabSingleton<GameManager>.Instance.OnGameReset += OnRestart;
		JabSingleton<GameManager>.Instance.OnMainMenu += OnRestart;
		
		PlayerBike pb = ( Instantiate( JabSingleton<CustomizeScreen>.Instance.BikeToUse.gameObject ) as GameObject ).GetComponent<PlayerBike>();
		m_bike = pb;
		ResynchPlayer(pb);

		m_controller = GetComponent<CharacterController>();
		
		ChargeHorn.gameObject.active = false;
		Bike.CrossFade( "drive" );

	}
	
	/// <summary>
	/// Needs ResynchPlayer to have set the renderers and the sport flag. It picks the matching
	/// material pair from the customize screen.
	/// </summary>
	public void UpdateMaterials()
	{
		if( !m_isSportBike )
		{
			BikerRenderer.material = JabSingleton<CustomizeScreen>.Instance.BikerMaterial;
			MotorcycleRenderer.material = JabSingleton<CustomizeScreen>.Instance.MotorcycleMaterial;
		}
		else
		{
			BikerRenderer.material = JabSingleton<CustomizeScreen>.Instance.SportBikerMaterial;
			MotorcycleRenderer.material = JabSingleton<CustomizeScreen>.Instance.SportMotorcycleMaterial;
		}
	}
	
	public bool IsInvincible
	{
		get
		{
			return ( m_invincibleTimer > 0.0f );
		}
	}

	bool IsFrontArea( JabParentCollisionInform _Area )
	{
		return (_Area == FrontArea || _Area == ChargeHorn );
	}

	public float SideDistanceMoveSpeed
	{
		get
		{
			return m_sideDistanceMoveSpeed;
		}
	}


	#region  KICKING
	/// <summary>
	/// Each entry point is guarded by IsAttacking, so only one kick or swing clip runs at a time.
	/// That guard is based on clip state, so a new attack can start once the clip stops.
	/// </summary>
	public void KickRivalDirection()
	{
		if (!IsAttacking) {
			StartCoroutine (Kick ());
		}
	}
	
	public void KickLeft()
	{
		if (!IsAttacking){
			StartCoroutine( Kick( LeftKick ) );
		}
	}
	
	public void KickRight()
	{
		if (!IsAttacking){
			StartCoroutine( Kick( RightKick ) );
		}
	}
	
	bool IsKicking
	{
		get
		{
			return Bike.IsPlaying( LeftKick ) || Bike.IsPlaying( RightKick );
		}
	}

	bool IsSwinging
	{
		get
		{
			return Bike.IsPlaying( RightAttack ) || Bike.IsPlaying( LeftAttack );
		}
	}
	
	bool IsAttacking
	{
		get
		{
			return IsSwinging || IsKicking;
		}
	}

	public bool IsSwingAttacking( out bool RightSwing )
	{
		RightSwing = false;
		bool AnySwing = Bike.IsPlaying( LeftAttack ) || Bike.IsPlaying( RightAttack );
		RightSwing = Bike.IsPlaying( RightAttack );
		return AnySwing;
	}
	
	public void SwingRivalDirection()
	{
		if (!IsAttacking) {
			StartCoroutine (Swing ());
		}
	}

	bool m_mouseButtonDownLastFrame;
	
	/// <summary>
	/// Runs each FixedUpdate after DoUpdate and stores the current left mouse button state.
	/// </summary>
	void UpdateKick()
	{
		m_mouseButtonDownLastFrame = Input.GetMouseButton( 0 );
	}

	/// <summary>
	/// Swings toward the rival's side. The duration is clip length over clip speed. At 30% of it
	/// the hit is checked: if another clip has replaced the swing, the coroutine ends without
	/// restoring "drive". A rival within 2 side units crashes, for example player -1 and rival 0.5.
	/// </summary>
	IEnumerator Swing()
	{
		string anim = LeftAttack;
		if (Player.Instance.Orbit.SideDistance < RivalBike.Instance.Orbiter.SideDistance) {
			anim = RightAttack;
		}
		float time = Bike[anim].length / (Bike[anim].speed);
		Bike.Play (anim);

		yield return new WaitForSeconds (time * 0.3f);
		
		if (!Bike.IsPlaying (anim)) {
			yield break;
		}
		
		if( Mathf.Abs( Player.Instance.Orbit.SideDistance - RivalBike.Instance.Orbiter.SideDistance) < 2 )
		{
			audio.PlayOneShot( OnHit );
			// The argument is true when the rival's side distance is greater than the player's.
			RivalBike.Instance.MakeCrash( Player.Instance.Orbit.SideDistance < RivalBike.Instance.Orbiter.SideDistance  );
		}
		
		yield return new WaitForSeconds(time * 0.7f);
		
		Bike.Play( "drive" );
	}

	/// <summary>
	/// Clip speed comes from the kick power setting. A 1.2 s clip at speed 1.5 lasts 0.8 s, is
	/// checked for a hit at 0.24 s, and returns to "drive" at 0.8 s.
	/// </summary>
	IEnumerator Kick(string _Anim)
	{
		string anim = _Anim;
		// If the rival is on the right, the clip is always swapped to the right kick, and the hit
		// check below follows the clip that plays.
		if (Player.Instance.Orbit.SideDistance < RivalBike.Instance.Orbiter.SideDistance) {
			anim = RightKick;
		}
		Bike [anim].speed = JabSingleton<GameSettings>.Instance.KickPowerProp;

		float time = Bike [anim].length / (Bike [anim].speed);
		Bike.Play (anim);
		yield return new WaitForSeconds (time * 0.3f);
		
		if (!Bike.IsPlaying (anim)) {
			print ("NEIN");
			yield break;
		}
		
		if (Mathf.Abs (Player.Instance.Orbit.SideDistance - RivalBike.Instance.Orbiter.SideDistance) < 2) {
			// A hit also needs the clip's side to face the rival: a left kick with the rival at a
			// lower side distance, or a right kick with it higher.
			if ((anim == LeftKick && Player.Instance.Orbit.SideDistance - RivalBike.Instance.Orbiter.SideDistance > 0) || (anim == RightKick && Player.Instance.Orbit.SideDistance - RivalBike.Instance.Orbiter.SideDistance < 0)) {
				audio.PlayOneShot( OnHit );
				RivalBike.Instance.MakeCrash (Player.Instance.Orbit.SideDistance < RivalBike.Instance.Orbiter.SideDistance);
				if (JabSingleton<ObjectiveManager>.Instance.IsActiveObjective (ObjectiveID.BIKEKNOCKER)) {
					JabSingleton<ObjectiveManager>.Instance.CompleteObjective (ObjectiveID.BIKEKNOCKER);
				}
			}
		}
		
		yield return new WaitForSeconds (time * 0.7f);
		
		Bike.Play ("drive");
	}
	
	/// <summary>
	/// Always picks the clip facing the rival, so any rival within 2 side units at the 30% mark is
	/// knocked over, and the bike-knocker objective is completed if it is active.
	/// </summary>
	IEnumerator Kick()
	{
		string anim = LeftKick;
		if (Player.Instance.Orbit.SideDistance < RivalBike.Instance.Orbiter.SideDistance) {
			anim = RightKick;
		}
		Bike [anim].speed = JabSingleton<GameSettings>.Instance.KickPowerProp;

		float time = Bike [anim].length / (Bike [anim].speed);
		Bike.Play (anim);
		yield return new WaitForSeconds (time * 0.3f);
		
		if (!Bike.IsPlaying (anim)) {
			print ("NEIN");
			yield break;
		}
		
		if (Mathf.Abs (Player.Instance.Orbit.SideDistance - RivalBike.Instance.Orbiter.SideDistance) < 2) {
			audio.PlayOneShot( OnHit );
			RivalBike.Instance.MakeCrash (Player.Instance.Orbit.SideDistance < RivalBike.Instance.Orbiter.SideDistance);
			if (JabSingleton<ObjectiveManager>.Instance.IsActiveObjective (ObjectiveID.BIKEKNOCKER)) {
				JabSingleton<ObjectiveManager>.Instance.CompleteObjective (ObjectiveID.BIKEKNOCKER);
			}
		}
		
		yield return new WaitForSeconds (time * 0.7f);
		
		Bike.Play ("drive");
	}
	
	#endregion
}
