/*
 * Tutorial that closes when the player kicks, either with the on-screen Kick button or with any
 * joypad shoulder button.
 */
using UnityEngine;

public class RivalKickTutorial : TutorialBit {
    protected override void Start()
    {
        base.Start();
        JabSingleton<PowerButtonManager>.Instance.Kick.ClickedDelegate += Kick;
    }

    void Kick(JabUIObj o)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Replaces the base Update, so Escape does not close this tutorial.
    /// </summary>
    protected override void Update()
    {
        if (JabInput.Instance.GetJoyPadButtonDown(JabInput.R1) ||
            JabInput.Instance.GetJoyPadButtonDown(JabInput.L1) ||
            JabInput.Instance.GetJoyPadButtonDown(JabInput.R2) ||
            JabInput.Instance.GetJoyPadButtonDown(JabInput.L2))

        {
            Kick(null);
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removes the handler so a later Kick click does not reach this destroyed object.
        JabSingleton<PowerButtonManager>.Instance.Kick.ClickedDelegate -= Kick;
    }
}
