using UnityEngine;

/// <summary>
/// The player's shotgun: ammo from shotgun crates, and a reload after each shot that the
/// ShotgunCocker upgrade shortens (up to twice as fast). Reloading runs on game time.
/// </summary>
public class ShotgunArm : JabSingleton<ShotgunArm>
{
	/// <summary>
	/// Seconds to reload without the upgrade.
	/// </summary>
	public float ReloadTime = 1.0f;

	public int Ammo;

	/// <summary>
	/// Raised on each shot; every visible ShotgunTarget then hits its enemy.
	/// </summary>
	public EventOccured ShotGunFired;

	float m_shootProp = 1.0f;

	/// <summary>
	/// Reload progress, 0 just after a shot to 1 when ready (the fire button's fill).
	/// </summary>
	public float ShootProp
	{
		get { return m_shootProp; }
	}

	public void Fire()
	{
		if (Ammo <= 0 || m_shootProp < 1.0f)
		{
			return;
		}
		Ammo--;
		m_shootProp = 0.0f;
		if (ShotGunFired != null)
		{
			ShotGunFired(this, null);
		}
	}

	protected void Update()
	{
		float reload = ReloadTime / JabSingleton<GameSettings>.Instance.ShotgunCockerProp;
		m_shootProp = JabMath.LinearMoveTowardsDeltaTime(m_shootProp, 1.0f, JabSingleton<JabTime>.Instance.TimeGameDeltaTime / reload);
	}
}
