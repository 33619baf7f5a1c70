/*
 * Turns off its own updates. When shot, it spawns blood at the child ShotgunTarget's position and
 * rotation and passes the hit on to the parent's Enemy.
 */
using UnityEngine;

public class ParentShotGunHitInform : Enemy {
	public GameObject BloodEffect;
	protected override void Start ()
	{
		enabled = false;
	}
	public override void ShotgunHit ()
	{
		ShotgunTarget target = transform.GetComponentInChildren<ShotgunTarget>();
		Instantiate(BloodEffect,target.Position,target.Rotation);
		
		transform.parent.GetComponent<Enemy>().ShotgunHit();
	}
}
