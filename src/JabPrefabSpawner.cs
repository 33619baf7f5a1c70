using UnityEngine;

public class JabPrefabSpawner : JabJect {

	public GameObject Prefab;
	
	
	/// <summary>
	/// Spawns the prefab at this object's position, rotation and parent, then destroys this object,
	/// so the spawner never outlives Awake.
	/// </summary>
	protected void Awake()
	{
		// Instantiate the prefab
		GameObject spawned = Instantiate(Prefab, transform.position, transform.rotation) as GameObject;
		spawned.transform.parent = transform.parent;
		spawned.transform.localScale = LocalScale;
		
		// Destroy the spawner since we no longer need it
		Destroy (gameObject);
	}
}
