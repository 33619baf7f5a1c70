/*
 * Snaps a spawned explosion piece to the floor and reparents it under the game manager's
 * TargetPopulate. It removes itself on game reset or return to the main menu.
 */
using UnityEngine;

public class ExplosionBit : JabJect {

	// Use this for initialization
	void Start () {
		JabSingleton<PushToFloor>.Instance.SetToFloor(gameObject,0.0000000001f);
		transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;
		JabSingleton<GameManager>.Instance.OnGameReset += GameReset;
		JabSingleton<GameManager>.Instance.OnMainMenu += GameReset;
	}
	void OnDestroy(){
		// The manager may already be gone at teardown, so handlers are only unsubscribed while it
		// is alive.
		if(JabSingleton<GameManager>.IsAlive){
			JabSingleton<GameManager>.Instance.OnGameReset -= GameReset;
			JabSingleton<GameManager>.Instance.OnMainMenu -= GameReset;
		}
	}
	private void GameReset(JabJect _J,object _O){
		Destroy(gameObject);
	}
}
