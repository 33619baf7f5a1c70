/*
 * Sets up a car barrier across the path with a ramp. It centres on the path, shifts the ramp
 * sideways at random and registers that same offset as the open lane in PathNavigation. It then
 * spawns a group of zombies further along. The open-lane entry is removed when the object is
 * destroyed, and the area deletes itself at Start if a RivalBike singleton is alive.
 */
using UnityEngine;

public class CarBlockArea : RoadProp {
    public GameObject CarRamp;
    public Zombie ZombieCharacter;

    PathNavigation.FreeSideDistance m_nav;
	public override void Place( PathOrbiter _Orbiter ) {
        // Zeroed before base.Place so placement starts from the path centre.
        _Orbiter.SideDistance = 0;
        base.Place ( _Orbiter );
        float rampSide = JabMath.RandomFloatInRange( -4, 4 );
        CarRamp.transform.localPosition += Vector3.right * rampSide;        
        // The registered side is the same rampSide value used to shift the ramp, so steering
        // through BestSideDistance lines up with the ramp.
        m_nav = JabSingleton<PathNavigation>.Instance.AddOpenSideDistance( _Orbiter.Path, _Orbiter.Alpha, rampSide );
        
        CarRamp.layer = LayerMask.NameToLayer( "Default" );
        
        Vector3 rampPos = CarRamp.transform.position;
        RaycastHit hit;
        Physics.Raycast( rampPos, Vector3.down, out hit, 100.0f, 1<<LayerMask.NameToLayer( "RunningFloor" ) );
        // Points the ramp up and forward (up plus twice forward), then flips it 180 degrees about
        // its new forward axis.
        CarRamp.transform.forward = Vector3.up + transform.forward * 2;
        CarRamp.transform.Rotate( Vector3.forward * 180.0f );
        CarRamp.layer = LayerMask.NameToLayer( "RunningFloor" );
        
        // The zombies are spawned around this point, 20 guess-units past the barrier.
        _Orbiter.OffsetByAlphaGuesstimate( 20 );
        _Orbiter.transform.forward = _Orbiter.PathForward.normalized;
        
        //	Create zombies
        int zombieCount = Random.Range( 5, 10 );
        // The do-while with pre-decrement spawns exactly zombieCount zombies, 5 to 9, since the
        // integer Random.Range excludes its upper bound.
        do {
            // Each zombie starts 10 units up, within 6 to either side, and between 3 behind and 10
            // ahead of the orbiter.
            Zombie z = ( (GameObject)Instantiate( ZombieCharacter.gameObject, _Orbiter.Position + _Orbiter.transform.right * JabMath.RandomFloatInRange( -6, 6 ) + _Orbiter.transform.forward * JabMath.RandomFloatInRange( -3, 10 ) + Vector3.up * 10, Quaternion.identity ) ).GetComponent<Zombie>();
            z.transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;
            z.Path = _Orbiter.Path;
            z.Alpha = _Orbiter.Alpha;
        } while( --zombieCount > 0 );
        
    }
    
	protected override void Start () {
	    if( JabSingleton<RivalBike>.IsAlive ) {
	        Destroy( gameObject );
	    }
        else {
	        base.Start();
	    }
	}
	
	protected override void OnDestroy () {
	    base.OnDestroy();
        if( JabSingleton<PathNavigation>.IsAlive ) {
	        JabSingleton<PathNavigation>.Instance.RemoveSideDistance( m_nav );
        }
	}
	
}
