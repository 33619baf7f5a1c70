/*
 * Enables and shows this boot trigger only while the player is within 60 / 40 = 1.5 units of the
 * rival, asking for the rival kick tutorial on each such frame. m_playerInside counts Player-layer
 * colliders entering and leaving the trigger.
 */
using UnityEngine;

public class RivalBoot : JabUIObj
{
    private int m_playerInside = 0;

    protected override void Update()
    {
        base.Update();

        //Show Kick tutorial 
        if ((JabSingleton<Player>.Instance.Position - JabSingleton<RivalBike>.Instance.Position).magnitude < 60.0f / 40.0f)
        {
            collider.enabled = true;
            renderer.enabled = true;
            JabSingleton<TutorialManager>.Instance.DoRivalKickTutorial();
        }
        else
        {
            collider.enabled = false;
            renderer.enabled = false;
        }
    }

    private void OnTriggerEnter(Collider _Col)
    {
        if (_Col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            ++m_playerInside;
        }
    }
    private void OnTriggerExit(Collider _Col)
    {
        if (_Col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            --m_playerInside;
        }
    }
}
