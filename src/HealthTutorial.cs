/*
 * Tutorial panel that closes when its Continue button is clicked, which ends the pause that
 * TutorialBit started.
 */
using UnityEngine;

public class HealthTutorial : TutorialBit {
    public JabUIObj Continue;
    protected override void Start()
    {
        base.Start();
        Continue.ClickedDelegate += ContinueGame;
    }

    void ContinueGame(JabUIObj _Obj)
    {
        Destroy(gameObject);
    }
}
