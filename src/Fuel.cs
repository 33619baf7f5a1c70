/*
 * Fuel pickup placed with DoForward turned off; anything on the Player layer that touches it
 * refuels the player and destroys the pickup.
 */
using UnityEngine;

public class Fuel : RoadProp
{
    public override void Place(PathOrbiter _Orbiter)
    {
        DoForward = false;
        base.Place(_Orbiter);
    }

    void OnTriggerEnter(Collider _Col)
    {
        if (_Col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            JabSingleton<Player>.Instance.FuelUp();
            Destroy(gameObject);
        }
    }
}
