/*
 * Tutorial that places a practice zombie behind the player and closes when the shotgun fires,
 * either from its button or from a joypad shoulder button.
 */
using UnityEngine;

public class ShotgunTutorialBit : TutorialBit {
    public Zombie TargetZombie;

    Zombie m_myZombie;

    protected override void Start()
    {
        base.Start();
        m_myZombie = ((GameObject)GameObject.Instantiate(TargetZombie.gameObject)).GetComponent<Zombie>();
        // A distance of -10 along the bike's forward places the zombie ten units behind the bike,
        // inside the backward cone that ShotgunTarget checks.
        m_myZombie.Position = JabSingleton<Player>.Instance.Position + JabSingleton<Player>.Instance.Bike.transform.forward * -10;
        JabSingleton<PowerButtonManager>.Instance.ShotGunFire.ClickedDelegate += OnShoot;
        JabSingleton<PowerButtonManager>.Instance.RefreshButtons();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The spawned zombie is not removed here and stays in the scene after the tutorial closes.
        JabSingleton<PowerButtonManager>.Instance.ShotGunFire.ClickedDelegate -= OnShoot;
    }

    void OnShoot(JabUIObj _Obj)
    {
        Destroy(gameObject);
    }
	/// <summary>
	/// Replaces the base Update, so Escape does not close this tutorial.
	/// </summary>
	protected override void Update () {
        if (JabInput.Instance.GetJoyPadButtonDown(JabInput.R1) ||
            JabInput.Instance.GetJoyPadButtonDown(JabInput.L1) ||
            JabInput.Instance.GetJoyPadButtonDown(JabInput.R2) ||
            JabInput.Instance.GetJoyPadButtonDown(JabInput.L2))

        {
            OnShoot(null);
        }
	}
}
