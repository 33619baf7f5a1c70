/*
 * On spawn it plays one random squish clip and destroys itself when that clip ends. It also
 * triggers a screen splat if it spawned within 5 units of the player.
 */
using UnityEngine;

public class BloodEffect : JabJect {
	
	public AudioClip[] SquishSfx;
	
	protected void Start () {
		if(SquishSfx.Length > 0 && audio != null){
			AudioClip thingToPlay = SquishSfx[JabMath.RandomIntInRange(0,SquishSfx.Length)];
			audio.PlayOneShot(thingToPlay);
			Destroy(gameObject,thingToPlay.length);
		}
		
		
		if( (Position - JabSingleton<Player>.Instance.Position).magnitude < 5){
			JabSingleton<BloodSplatter>.Instance.GoSplat();
		}
	}
}
