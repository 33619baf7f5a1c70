/*
 * Unless the device reports under 512 MB, spawns 36 decorations 200 units apart at height -30 and
 * parents them here; each frame it moves to the player's x and z, each rounded with RoundToNearest
 * to 200, keeping its own height.
 */
using UnityEngine;

public class GroundDecoCreator : JabSingleton<GroundDecoCreator> {

	 
	public GameObject GroundDeco;

	protected void Start ()
	{	
		if (SystemInfo.systemMemorySize <512) {
			Destroy (gameObject);
			return;
		}
		// x and z each run from -3 to 2, so positions span -600 to 400.
		for (int x = -3; x < 3; x++) {
			for (int z = -3; z < 3; z++) {
				Vector3 pos = new Vector3(x*200, -30f, z*200);
				GameObject go = Instantiate(GroundDeco.gameObject) as GameObject;
				go.transform.position = pos;
				go.transform.parent = transform;
			}
		}
	}
	
	protected void Update ()
	{
		Vector3 move = JabSingleton<Player>.Instance.Position;
		move.y = PosY;
		// round to nearest 200;
		move.x = JabMath.RoundToNearest(move.x, 200);
		move.z = JabMath.RoundToNearest(move.z, 200);
		Position = move;
	}
}
