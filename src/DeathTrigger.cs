/*
 * Crashes the player when the bike enters this trigger within 3.25 units of its center. The crash
 * force points away from the center, along the bike's heading and slightly up, scaled to a length
 * of 20.
 */
using UnityEngine;

public class DeathTrigger : JabJect
{
    protected void Start()
    {
        if ((Player.Instance.Position - Position).magnitude < 1.0f)
        {//If we start within the zone
            OnTriggerEnter(Player.Instance.collider);
        }
    }

    void OnTriggerEnter(Collider _Col)
    {
        if (_Col.GetComponent<Player>())
        {
            Transform BikePos = _Col.gameObject.transform;
            if ((Position - BikePos.position).magnitude < 3.25f)
            {
                // The outward part weighs 15 and the upward part 1, and the forward part grows
                // with speed (speed 10 gives 4); only the direction survives the next line.
                Vector3 Force = (BikePos.position - Position).normalized * 15.0f + BikePos.forward * JabSingleton<Player>.Instance.Orbit.Speed * 0.4f + Vector3.up * 1.0f;
                Force = Force.normalized * 20.0f;

                JabSingleton<Player>.Instance.Crash(Force);
            }
        }
    }
}
