/*
 * Builds a car pile-up on the path. Placement registers FreeSideDistance as the open lane to steer
 * for and sometimes lays a line of cash wads along that lane. It then scatters zombies facing back
 * down the path. The orbiter is walked forward and back with OffsetByAlphaGuesstimate and partly
 * returned, and the open-lane entry is removed on destroy.
 */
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
        m_nav = JabSingleton<PathNavigation>.Instance.AddOpenSideDistance( _Orbiter.Path, _Orbiter.Alpha, FreeSideDistance );
        base.Place ( _Orbiter );
        float offset = 0;
        // The cash branch runs on one roll value only. The orbiter moves to the free lane, steps
        // back 12, then steps forward 3 ten times, leaving offset at -12 + 30 = 18 for the return
        // step.
        if( JabMath.RandomIntInRange( 0, 10 ) == 2 ) {
            _Orbiter.SetSideDistance ( FreeSideDistance );
            _Orbiter.OffsetByAlphaGuesstimate ( -12 );
            offset += -12;
            for( int i = 0; i < 10; ++i ) {
                _Orbiter.OffsetByAlphaGuesstimate( 3 );
                offset += 3;
                GameObject wad = (GameObject)Instantiate( Cash.gameObject, _Orbiter.SidePathPosition, Quaternion.identity );
                wad.transform.parent = transform;
                wad.transform.localPosition += Vector3.up * 3;
                JabSingleton<PushToFloor>.Instance.SetToFloor(wad, 0.75f);
            }
        }
        //  Go back
        _Orbiter.OffsetByAlphaGuesstimate ( -offset );
        
        offset = 0;
        //  Create bodies one by one
        for( int count = UnityEngine.Random.Range( 5, 10 ), i = 0; i < count; ++i ) {
            _Orbiter.SetSideDistance ( JabMath.RandomFloatInRange( -5.5f, 5.5f ) );
            Zombie z = ( (GameObject)Instantiate( ZombieGuy.gameObject, _Orbiter.SidePathPosition, Quaternion.identity ) ).GetComponent<Zombie>();
            z.transform.parent = transform;
            z.transform.position += Vector3.up * 4;
            // Zombies face against the path's forward direction.
            z.transform.forward = - _Orbiter.PathForward;
            z.Path = _Orbiter.Path;
            z.Alpha = _Orbiter.Alpha;
            float step = JabMath.RandomFloatInRange ( -10f, 3f );
            offset += step;
            _Orbiter.OffsetByAlphaGuesstimate( step );
            if( Mathf.Abs ( offset ) > 70 ) {
                _Orbiter.OffsetByAlphaGuesstimate( -offset );
                offset = 0;
                step = JabMath.RandomFloatInRange( -10, 10 );
                offset += step;
                _Orbiter.OffsetByAlphaGuesstimate ( step );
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
