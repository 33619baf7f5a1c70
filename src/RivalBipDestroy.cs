/*
 * Listens for collisions on every PlayerLimb beneath it. The first collision of a non-kinematic
 * limb with anything other than a BikePart or a RagdollLayer object plays a random hit reaction
 * and floor hit sound and calls ContinueCrashNormalSpeed. It then unsubscribes from all the limbs,
 * so this reaction fires once. Update schedules this object's destruction 5 seconds ahead in two
 * cases: when it is unparented while the rival is alive and either the player is more than 60
 * units away or an eventful crash is no longer focused; or when the rival singleton is gone.
 */
using UnityEngine;

public class RivalBipDestroy : JabParentCollisionInform
{
    public AudioClip[] FloorHitSFX;
    public AudioClip[] HitReactionSFX;

    protected void Start()
    {
        PlayerLimb[] _Limbs = (transform.GetComponentsInChildren<PlayerLimb>());
        foreach (PlayerLimb _Limb in _Limbs)
        {
            _Limb.CollisionEntered += new CollisionEnterCallBack(OnCollision);
        }
        m_timeCreated = Time.timeSinceLevelLoad;
    }

    private float m_timeCreated;

    float m_killTimer = 3;
    protected void Update()
    {
        if (transform.parent == null && JabSingleton<RivalBike>.IsAlive)
        {
            m_killTimer -= Time.deltaTime;
            if ((Position - JabSingleton<Player>.Instance.Position).magnitude > 60 || (!JabSingleton<GameManager>.Instance.FocusOnCrash && JabSingleton<RivalBike>.Instance.IsEventfulCrash))
            {
                // GetComponentsInChildren also returns components on this GameObject, so this
                // component is among those disabled.
                JabParentCollisionInform[] _Informs = transform.GetComponentsInChildren<JabParentCollisionInform>();
                foreach (JabParentCollisionInform _Inform in _Informs)
                {
                    _Inform.enabled = false;
                }
                enabled = false;
                Destroy(gameObject, 5);
            }
        }
        else if (!JabSingleton<RivalBike>.IsAlive)
        {
            enabled = false;
            Destroy(gameObject, 5);
        }
    }

    private void OnCollision(Collision _Col, JabParentCollisionInform _Me)
    {
        //Only react once the limb is driven by physics
        if (!_Me.rigidbody.isKinematic)
        {
            if (_Col.collider.GetComponent<BikePart>() || _Col.collider.gameObject.layer == LayerMask.NameToLayer("RagdollLayer"))
            {
                //Don't do anything 
                return;
            }

            Debug.Log(Time.timeSinceLevelLoad - m_timeCreated);
            // Integer Random.Range excludes the upper bound, so any clip index from 0 to Length -
            // 1 can be picked.
            audio.PlayOneShot(HitReactionSFX[Random.Range(0, HitReactionSFX.Length)]);
            audio.PlayOneShot(FloorHitSFX[Random.Range(0, FloorHitSFX.Length)]);
            JabSingleton<GameManager>.Instance.ContinueCrashNormalSpeed();
            PlayerLimb[] _Limbs = (transform.GetComponentsInChildren<PlayerLimb>());
            foreach (PlayerLimb _Limb in _Limbs)
            {
                // Removing a new delegate with the same target and method unsubscribes each limb,
                // so the reaction cannot fire again.
                _Limb.CollisionEntered -= new CollisionEnterCallBack(OnCollision);
            }
        }
    }
}
