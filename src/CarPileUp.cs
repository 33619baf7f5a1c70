using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CarPileUp : RoadProp {

    public float FreeSideDistance;
    public CashWad Cash;
    public Zombie ZombieGuy;
    public ZombieCardboard CardboardZombieGuy;
    public Ghoul GhoulGuy;
    public ItemCrate MaceGoody;

    PathNavigation.FreeSideDistance m_nav;
	protected override void Start () {
        base.Start();
	}
    public override void Place( PathOrbiter _Orbiter ) {
        _Orbiter.SideDistance = 0;
        // Registered before base.Place moves the orbiter, so the lane is tied to the original
        // alpha.
        m_nav = JabSingleton<PathNavigation>.Instance.AddOpenSideDistance( _Orbiter.Path, _Orbiter.Alpha, FreeSideDistance );
        base.Place ( _Orbiter );
        float a = 0;
        // Cash trail on about one draw in ten or eleven, depending on JabMath's range bounds.
        if( JabMath.RandomIntInRange( 0, 10 ) == 2 ) {
            _Orbiter.SetSideDistance ( FreeSideDistance );
            _Orbiter.OffsetByAlphaGuesstimate ( -12 );
            a += -12;
            // Ten wads 3 apart starting 12 back: from -9 to +18 relative to the pile-up.
            for( int i = 0; i < 10; ++i ) {
                _Orbiter.OffsetByAlphaGuesstimate( 3 );
                a += 3;
                GameObject g = (GameObject)Instantiate( Cash.gameObject, _Orbiter.SidePathPosition, Quaternion.identity );
                g.transform.parent = transform;
                g.transform.localPosition += Vector3.up * 3;
                JabSingleton<PushToFloor>.Instance.SetToFloor(g, 0.75f);
            }
        }
        //  Go back
        _Orbiter.OffsetByAlphaGuesstimate ( -a );
        
        a = 0;
        //  Create bodies one by one
        for( int num = UnityEngine.Random.Range( 5, 10 ), i = 0; i < num; ++i ) {
            _Orbiter.SetSideDistance ( JabMath.RandomFloatInRange( -5.5f, 5.5f ) );
            GameObject zombieob = ZombieGuy.gameObject;
            Zombie z = ( (GameObject)Instantiate( zombieob, _Orbiter.SidePathPosition, Quaternion.identity ) ).GetComponent<Zombie>();
            z.transform.parent = transform;
            z.transform.position += Vector3.up * 4;
            z.transform.forward = - _Orbiter.PathForward;
            z.Path = _Orbiter.Path;
            z.Alpha = _Orbiter.Alpha;
            // Steps mostly backwards (-10 to +3) from the pile-up.
            float d = JabMath.RandomFloatInRange ( -10f, 3f );
            a += d;
            _Orbiter.OffsetByAlphaGuesstimate( d );
            // Once the drift passes 70 the orbiter goes back to the start and jumps a random -10
            // to +10, so the bodies stay within range.
            if( Mathf.Abs ( a ) > 70 ) {
                d = 0;
                _Orbiter.OffsetByAlphaGuesstimate( -a );
                a = 0;
                d = JabMath.RandomFloatInRange( -10, 10 );
                a += d;
                _Orbiter.OffsetByAlphaGuesstimate ( d );
            }
        }
    }
    
    IEnumerator CreateZombieDelayed( float _Time, Vector3 _Position ) {
        yield return new WaitForSeconds( _Time );
    }
	
	protected override void OnDestroy () {
	    base.OnDestroy();
        if( JabSingleton<PathNavigation>.IsAlive ) {
	        JabSingleton<PathNavigation>.Instance.RemoveSideDistance( m_nav );
	    }
	}
}
