/*
 * When the player touches this trigger, it starts a charge unless one is already running, then
 * removes itself.
 */
using UnityEngine;

public class BikeCharger : JabJect {
	private void OnTriggerEnter(Collider _Col){
		if(_Col.GetComponent<Player>()){
			if(!JabSingleton<Player>.Instance.IsCharging){
				JabSingleton<Player>.Instance.Charge(false);
			}
			Destroy(gameObject);
		}
	}
}
