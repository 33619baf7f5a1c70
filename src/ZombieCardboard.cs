/*
 * A zombie made of DestroyableNode pieces: a shotgun hit disables its collider and blasts each
 * piece, while touching a trigger named Horn blasts them from the horn and calls ZombieHit;
 * destroy decrements the static count only when AdhereReserveCount is set.
 */
using UnityEngine;

public class ZombieCardboard : Enemy {
	
	public Zombie ZombiePrefab;

	private static int NumCardboardZombies = 0;

	public bool AdhereReserveCount { get; set; }

	protected override void Start ()
	{
		base.Start ();

	}

	public override void Place (PathOrbiter _Orbiter)
	{
		base.Place (_Orbiter);
	}

	public override void ShotgunHit ()
	{
		base.ShotgunHit ();
		// get rid of the collider:
		collider.enabled = false;

		// make's it kaboom!
		DestroyableNode[] nodes = GetComponentsInChildren<DestroyableNode>();
		foreach (DestroyableNode d in nodes) {
			// Pieces are moved to the Player layer before the blast.
			d.gameObject.layer = LayerMask.NameToLayer("Player");
			// The blast origin is 3 units from this zombie toward the player, since the offset is
			// normalized first; force and radius are both 500.
			d.ExplosionInVicinity(Position + (JabSingleton<Player>.Instance.Position - Position).normalized * 3, 500, 500);
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		if(AdhereReserveCount==true){
			NumCardboardZombies--;
		}
	}

	void OnTriggerEnter(Collider _Col) 
	{
		if(_Col.name == "Horn") {

			// make's it kaboom!
			DestroyableNode[] nodes = GetComponentsInChildren<DestroyableNode>();
			foreach (DestroyableNode d in nodes) {
				d.ExplosionInVicinity(_Col.transform.position, 10000, 10000);
			}
			JabSingleton<Player>.Instance.ZombieHit();
		}
	}
}
