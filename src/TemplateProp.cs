/*
 * Places itself at the centre of the path, then spawns ten EnemyZombie copies as its children. The
 * copies step along the path, their side offsets follow one sine cycle of amplitude 3, and each is
 * raised 15 units.
 */
using UnityEngine;

public class TemplateProp : RoadProp {
	public GameObject SimpleCube;
	public Zombie EnemyZombie;


	public override void Place(PathOrbiter _Orbiter){
	

		_Orbiter.SetSideDistance(0);
		base.Place(_Orbiter);



		_Orbiter.SetAlpha(_Orbiter.Alpha);
		for(int i = 0; i< 10;i++){
			// For example, i = 2 gives sin(0.4π)·3, about 2.85.
			_Orbiter.SideDistance = Mathf.Sin( ((float)i/10) *Mathf.PI * 2)*3;
			_Orbiter.OffsetByAlphaGuesstimate(i);
			GameObject enemy = (GameObject)Instantiate(EnemyZombie.gameObject,_Orbiter.SidePathPosition,Quaternion.identity);
			enemy.transform.parent = transform;
			enemy.transform.localPosition += Vector3.up*15;
		}
	}


}
