/*
 * Each frame, drives the power buttons from player state and maps gamepad buttons to the same
 * actions. Start subscribes each button's click to its action and hides Fist. While a rival is
 * alive, only Kick is shown, and once the kick tutorial is done the shoulder buttons kick.
 * Otherwise boost and shotgun are shown, the shoulder buttons fire, and X or A charges. While the
 * player is crashing, the shown buttons are hidden and no input is read.
 */
using UnityEngine;

public class PowerButtonManager : JabSingleton<PowerButtonManager>
{
	public PowerButton ShotGunFire;
	public PowerButton BoostPowerUp;
	public PowerButton Fist;
	public PowerButton Kick;
	
	protected void Start()
	{
		ShotGunFire.ClickedDelegate += OnShotGunFire;
		BoostPowerUp.ClickedDelegate += Boost;
		
		Kick.ClickedDelegate += Kicked;
		Fist.ClickedDelegate += Fisted;
		
		Fist.gameObject.SetActive(false);
	}

    public void RefreshButtons()
    {
        // Runs the same refresh on demand, so button visibility and numbers can update outside the
        // normal frame.
        Update();
    }

    public bool ShotgunActive
    {
        get
        {
            return ShotGunFire.active;
        }
    }
	
	protected void Update()
	{
        //Removes all inputs if the player is crashing
        if (Player.Instance.IsCrashing == true)
        {
            BoostPowerUp.gameObject.SetActive(false);
            ShotGunFire.gameObject.SetActive(false);
            Kick.gameObject.SetActive(false);

            return;
        }

		// The labels show ammo and boost reserve, and the radial fill follows shot and charge
		// progress.
		ShotGunFire.Number = ShotgunArm.Instance.Ammo;
		ShotGunFire.Prop = ShotgunArm.Instance.ShootProp;

		BoostPowerUp.Number =Player.Instance.BoostReserve;
		BoostPowerUp.Prop = Player.Instance.ChargeProp;
		
		// Kick always shows 10.
		Kick.Number = 10;
		
		if (RivalBike.IsAlive == true)
		{
			BoostPowerUp.gameObject.SetActive(false);
			ShotGunFire.gameObject.SetActive(false);
			Kick.gameObject.SetActive(true);
		}
		else
		{
			BoostPowerUp.gameObject.SetActive(true);
			ShotGunFire.gameObject.SetActive(true);
			
			Kick.gameObject.SetActive(false);
		}
		
		// Fist is hidden again every frame the player is not crashing.
		Fist.gameObject.SetActive(false);
		
		if (RivalBike.IsAlive == true)
		{
			if (TutorialManager.Instance.IsKickTutorialDone == true)
			{
				// R1 or R2 kicks right, and L1 or L2 kicks left.
				if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.R1) || JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.R2))
					Player.Instance.KickRight();
				
				if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.L1) || JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.L2))
					Player.Instance.KickLeft();
			}
		}
		else
		{
            if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.R2) || JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.L2) || JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.R1) || JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.L1))
                ShotgunArm.Instance.Fire();

            if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.XButton) || JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.AButton))
                Player.Instance.Charge(true);
		}
	}
	
	void OnShotGunFire(JabUIObj _O)
	{
       ShotgunArm.Instance.Fire();
	}
	
	void Boost( JabUIObj _O)
	{
		Player.Instance.Charge(true);
	}
	
	void Kicked(JabUIObj _O)
	{
		// Touch kicks are ignored until the kick tutorial is done, the same as the gamepad path.
		if (TutorialManager.Instance.IsKickTutorialDone == true)
		Player.Instance.KickRivalDirection();
	}
	
	void Fisted(JabUIObj _O)
	{
		Player.Instance.SwingRivalDirection();
		
	}
	
}
