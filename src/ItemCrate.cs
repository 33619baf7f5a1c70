/*
 * A pickup crate that can spin in place. When the player touches it, the weapon manager is given
 * the goody, and if SelectedWeapon returns true the player holds up the weapon. A shotgun crate
 * adds 3 ammo, hides itself, starts the shotgun tutorial and plays its sound, then destroys itself
 * when the clip ends. An invincibility crate makes the player invincible, and any other goody just
 * destroys the crate.
 */
using UnityEngine;
using System.Collections;

public class ItemCrate : RoadProp
{
	public enum GoodyType{
		ShotGun, 
		Invincibility,
		Mace,
		BaseballBat
	}
	
	public GoodyType Goody;
    public bool AutoRotate;
    
    void OnTriggerEnter(Collider _Col)
	{
		if (_Col.collider.GetComponent<Player>())
		{
			if (JabSingleton<WeaponManager>.Instance.SelectedWeapon(Goody))
			{
				JabSingleton<Player>.Instance.HoldUpWeapon();
			}
				
			// Mace and BaseballBat match no case and go straight to the Destroy below.
			switch(Goody)
			{
			   case GoodyType.ShotGun:
			       JabSingleton<ShotgunArm>.Instance.Ammo+=3;
			       if (renderer != null)
			       {
			           renderer.enabled = false;	
			       }
			       // With the collider off, the crate cannot be picked up again while its sound
			       // plays.
			       collider.enabled = false;
			       JabSingleton<TutorialManager>.Instance.DoShotgunTutorial();

                   audio.Play();
                   
                   StartCoroutine(WaitToExplode());
			       // Returning skips the Destroy below; WaitToExplode destroys the crate later.
			       return;
			   case GoodyType.Invincibility:
			       JabSingleton<Player>.Instance.MakeInvincible();
			       break;
			}

			Destroy (gameObject);
        }
	}


    protected override void Update()
    {
        base.Update();
        if (AutoRotate)
        {
            // Turns at 5 times the game delta time each frame.
            transform.RotateAround(Vector3.up, JabSingleton<JabTime>.Instance.TimeGameDeltaTime * 5);
        }
    }

    IEnumerator WaitToExplode()
    {
        yield return new WaitForSeconds(audio.clip.length);

        Destroy(gameObject);

    }
}
