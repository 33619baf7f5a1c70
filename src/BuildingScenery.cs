/*
 * Destroys itself on devices reporting under 512 MB; otherwise renders only while its parent is
 * above y -30, setting PosY to -30 when DoYPos is on.
 */
using UnityEngine;

public class BuildingScenery : JabJect {

	public bool DoYPos = true;


	protected void Start ()
	{
		if (SystemInfo.systemMemorySize <512) {
			Destroy (gameObject);
			return;
		}
		renderer.enabled = false;
	}
	
	protected void Update ()
	{
		if (transform.parent.position.y > -30) {
			renderer.enabled = true;
			if(DoYPos){
		 		PosY = -30;
			}
		} 
		else {
			renderer.enabled = false;
		}
	}
}
