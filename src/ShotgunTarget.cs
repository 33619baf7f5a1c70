/*
 * Aiming marker that sticks to an enemy and shows only when a shot could land. Each fixed step it
 * hides itself if the shotgun has no ammo, or if the enemy is outside a cone behind the bike or
 * beyond a range. Both the cone and the range depend on the upgrade level held by
 * ShotgunTargetManager. When ShotgunArm fires, a visible marker on an Enemy calls ShotgunHit and
 * destroys itself.
 */
using UnityEngine;

public class ShotgunTarget : JabJect {

    public GameObject Target;
    public Vector3 LocalOffset = Vector3.zero;

    public EventOccured OnTap;

    bool m_tapped = false;
	protected void Update () {

        // Parented on the first Update, so a marker made by AddTarget attaches to its enemy and
        // keeps LocalOffset.
        if (transform.parent == null)
        {
            
            transform.parent = Target.transform;
            transform.localPosition = LocalOffset;

        }
	}

    void ShotGunFired(JabJect _Sender, object _Data)
    {
        // Hidden markers ignore the shot, so only targets that pass the aim checks get hit.
        if (renderer.enabled && Target.GetComponent<Enemy>())
        {
            Target.GetComponent<Enemy>().ShotgunHit();
            Destroy(gameObject);
        }
    }

    protected void Start()
    {
        JabSingleton<ShotgunArm>.Instance.ShotGunFired += ShotGunFired;
        
        transform.localPosition = LocalOffset;
    }

    /// <summary>
    /// Unsubscribes only while ShotgunArm still exists, because during teardown it may already be
    /// gone.
    /// </summary>
    void OnDestroy()
    {
        if (JabSingleton<ShotgunArm>.IsAlive)
        {
            JabSingleton<ShotgunArm>.Instance.ShotGunFired -= ShotGunFired;
        }
    }

    void FixedUpdate()
    {
        Vector3 dirFromPlayer = Target.transform.position - (JabSingleton<Player>.Instance.Position);
        dirFromPlayer.Normalize();
        if (JabSingleton<ShotgunArm>.Instance.Ammo <= 0)
        {
            renderer.enabled = false;
            return;
        }
        // The cone test compares against the bike's backward direction. UpgradeProp interpolates
        // the dot threshold between .99 and .95 and the distance limit between 20 and 40 units.
        if (Vector3.Dot(dirFromPlayer, -JabSingleton<Player>.Instance.Bike.transform.forward) < JabMath.LinearInterpolate(.99f, .95f, JabSingleton<ShotgunTargetManager>.Instance.UpgradeProp)
            ||
            (Position-JabSingleton<Player>.Instance.Position).magnitude > JabMath.LinearInterpolate(20,40,JabSingleton<ShotgunTargetManager>.Instance.UpgradeProp))
        {
            renderer.enabled = false;
        }
        else
        {
            renderer.enabled = true;
        }

        if (renderer.enabled)
        {
            // Turns the visible marker to face the game camera.
            transform.forward = JabSingleton<GameCam>.Instance.Position - Position;
        }
    }
}
