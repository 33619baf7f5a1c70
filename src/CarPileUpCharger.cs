/*
 * Extends the pile-up with a Charger placed 10 guess-units ahead, but only once at least one rival
 * has been knocked this game. It then leaves the orbiter 10 behind where base.Place left it, at a
 * side chosen from FreeSideDistance.
 */
using UnityEngine;

public class CarPileUpCharger : CarPileUp {
	public Charger ZombieCharger;
	public override void Place ( PathOrbiter _Orbiter ) {
		base.Place ( _Orbiter );
        _Orbiter.OffsetByAlphaGuesstimate( 10 );
		if( JabSingleton<GameManager>.Instance.NumRivalsKnockedThisGame > 0 ) {
			GameObject o = UnityEngine.Object.Instantiate( ZombieCharger.gameObject ) as GameObject;
			Charger c = o.GetComponent<Charger>();
	        c.transform.parent = transform;
			c.Place ( _Orbiter );
		}
        // Net -10 from the base placement: +10 above, -20 here.
        _Orbiter.OffsetByAlphaGuesstimate( -20 );
        float zombieDist = 0;
        // A coin flip picks between two sides: 0 or 4 when the free side is positive, 0 or -4 when
        // negative, and 4 or -4 when zero.
        if( FreeSideDistance > 0 ) {
            if( Random.Range( 0, 2 ) == 1 ) {
                zombieDist = 0;
            }
            else {
                zombieDist = 4;
            }
        }
        else if( FreeSideDistance < 0 ) {
            if( Random.Range( 0, 2 ) == 1 ) {
                zombieDist = 0;
            }
            else {
                zombieDist = -4;
            }
        }
        else {
            if( Random.Range( 0, 2 ) == 1 ) {
                zombieDist = 4;
            }
            else {
                zombieDist = -4;
            }
        }
        _Orbiter.SetSideDistance ( zombieDist );
	}
}
