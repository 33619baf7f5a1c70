/*
 * Drives the rival biker. It starts just behind the player on the player's path and uses a faster
 * speed to overtake. Once it gets ahead it taunts once while the camera focuses on it, then rides
 * beside the player and kicks whenever a player collider sits in its left or right trigger. Each
 * Update uses PlayerLead to choose a speed and steers the side distance toward a target picked
 * every 2 to 5 seconds. MakeCrash (a kick) and ItemImpact (wreckage at the front) share the
 * IsCrashing guard; each spawns a BikeExploder, ragdolls the rider and calls PutOutOfGame. A game
 * reset or main menu destroys the whole parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RivalBike : JabSingleton<RivalBike>
{
    public enum State
    {
        /// <summary>
        /// Riding ahead of the player before the battle
        /// </summary>
        RIDING,
        /// <summary>
        /// Battle with the player 
        /// </summary>
        INBATTLE,
        /// <summary>
        /// Playing the taunt animation while the camera focuses on the rival
        /// </summary>
        TAUNING,
        /// <summary>
        /// Playing a kick animation against the player
        /// </summary>
        KICKING
    }

    /// <summary>
    /// Returns null until Start has fetched the PathOrbitController.
    /// </summary>
    public PathOrbiter Orbiter { get { if (m_controller == null) { return null; } return m_controller.Orbiter; } }

    public Animation Bike;
    public BikerRagdoll RagDoll;
    public Collider Boot;
    public bool IsCrashing { get; private set; }
    /// <summary>
    /// True only after MakeCrash, false after ItemImpact; RivalBipDestroy reads it to decide when
    /// to clean up the ragdoll early.
    /// </summary>
    public bool IsEventfulCrash { get; private set; }
    public SkinnedMeshRenderer BikeRender;

    public BikeExploder Exploder;

    /// <summary>
    /// Side offset the battle steering aims for; starts at 0 and is changed only by
    /// ChangeSideDistance, to a random value between -6 and 6.
    /// </summary>
    float m_targetSideDistance;

    /// <summary>
    /// Player-layer colliders now inside the left and right side triggers. Any entry starts a kick,
    /// and a nonempty list blocks steering toward that side.
    /// </summary>
    List<Collider> m_leftIntersects = new List<Collider>();
    List<Collider> m_rightIntersects = new List<Collider>();

    public Transform BipRoot { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        // Copied in Awake rather than Start, so BipRoot is set as early as possible.
        BipRoot = RagDoll.BipRoot;
    }

    PathOrbitController m_controller;

    /// <summary>
    /// Starts as RIDING, the enum's first value. Taunt, AttackTime and ResumeRiding are its only
    /// writers, and none of them sets RIDING again.
    /// </summary>
    State m_state;
    bool m_hasTaunted;

    protected void Start()
    {
        m_controller = GetComponent<PathOrbitController>();

        IsCrashing = false;
        IsEventfulCrash = false;

        // Sharing the player's connector and path lets PlayerLead walk the same chain of paths.
        // Starting alpha 0.1 lower puts the rival behind the player on that path.
        m_controller.Orbiter.Connecter = JabSingleton<Player>.Instance.Orbit.Connecter;
        m_controller.Orbiter.Path = JabSingleton<Player>.Instance.Orbit.Path;
        m_controller.Orbiter.SetAlpha(JabSingleton<Player>.Instance.Orbit.Alpha - 0.1f);
        m_controller.RunSpeed = 5;
        // Starts 10 units up; the GravityControlFaller on this object pulls it down until it is
        // grounded.
        PosY += 10;

        // Starts on the far side of the player: a player side distance of -2 puts the rival at 3,
        // and 0 or more puts it at -3.
        if (JabSingleton<Player>.Instance.Orbit.SideDistance < 0)
        {
            m_controller.SideDistance = 3;
        }
        else
        {
            m_controller.SideDistance = -3;
        }

        // Moves this object's parent under TargetPopulate; reset and both crash paths destroy that
        // parent, taking the rival with it.
        transform.parent.parent = JabSingleton<GameManager>.Instance.TargetPopulate;

        // ChangeSideDistance starts a new copy of itself after each wait, so it keeps running
        // while the object is active.
        StartCoroutine(ChangeSideDistance());

        foreach (JabParentCollisionInform _Inform in transform.GetComponentsInChildren<JabParentCollisionInform>())
        {
            // Every JabParentCollisionInform child reports here; the child's name decides which
            // list a collider goes into.
            _Inform.TriggerEntered += new JabParentCollisionInform.TriggerEnterCallback(TriggerEntered);
            _Inform.TriggerLeft += new JabParentCollisionInform.TriggerEnterCallback(TriggerLeft);
        }

        // Reset and main menu share one handler; OnDestroy removes both subscriptions.
        JabSingleton<GameManager>.Instance.OnGameReset += new JabJect.EventOccured(OnGameReset);
        JabSingleton<GameManager>.Instance.OnMainMenu += new JabJect.EventOccured(OnGameReset);

        JabSingleton<Player>.Instance.MakeInvincible();
        JabSingleton<Player>.Instance.MakeInvincible();
        JabSingleton<Player>.Instance.MakeInvincible();
    }

    private void OnGameReset(JabJect j, object o)
    {
        Destroy(transform.parent.gameObject);
    }

    /// <summary>
    /// Is the player in front of the rival should the player go faster or slower
    /// </summary>
    private float PlayerLead
    {
        get
        {
            ConnectPath _PlayerPath = JabSingleton<Player>.Instance.Orbit.Path;
            RandomPathConnector _Connector = m_controller.Orbiter.Connecter;
            ConnectPath _Path = m_controller.Orbiter.Path;

            // On the same path the lead is the alpha difference, e.g. 0.45 - 0.40 = 0.05 means the
            // player is ahead.
            if (_Path == _PlayerPath)
            {
                return JabSingleton<Player>.Instance.Orbit.Alpha - m_controller.Orbiter.Alpha;
            }

            // Otherwise walks forward through NextPath. Finding the player's path gives 1 (player
            // ahead); reaching null gives -1, which Update treats as the rival being ahead.
            while (_Path != null)
            {
                _Path = _Connector.NextPath(_Path);
                if (_Path == _PlayerPath)
                {
                    return 1;
                }
            }

            return -1;
        }
    }

    protected void Update()
    {
        PathOrbiter _Orbiter = m_controller.Orbiter;

        // The rival faces against the path direction, so transform.right in MakeCrash and
        // transform.forward in ItemImpact are measured from this flipped orientation.
        transform.forward = -_Orbiter.PathForward;
        float _PlayerLead = PlayerLead;
        // Triggers the taunt only once, after the rival has got ahead of the player by more than
        // 0.03 of a section.
        if (_PlayerLead < -0.03f && !m_hasTaunted && m_state != State.TAUNING)
        {
            Taunt();
        }

        float _Speed = 0;
        //Get in-front of the player
        if (m_state == State.RIDING)
        {
            // Until the first taunt, speed is 1.5 times the player's base plus additional speed;
            // e.g. 10 + 2 gives 18, so the rival overtakes.
            _Speed = (JabSingleton<Player>.Instance.MoveSpeed + JabSingleton<Player>.Instance.AdditionalSpeed) * 1.5f;
        }
        else if (m_state == State.TAUNING)
        {
            //Pre-battle approach
            _Speed = JabSingleton<Player>.Instance.Orbit.Speed;
        }
        // Alongside within PathOrbiter's march step (0.0005): both alphas move in whole steps of it,
        // so a finer window is stepped over and the intro would never end.
        else if (Mathf.Abs(_PlayerLead) < 0.0005f)
        {
            //They are both in the same pipe section, gotta do some speed chase
            _Speed = JabSingleton<Player>.Instance.Orbit.Speed;
            // If the orbit speed reads 0, falls back to base plus additional speed so the rival
            // does not stall.
            if (_Speed == 0)
            {
                _Speed = JabSingleton<Player>.Instance.MoveSpeed + JabSingleton<Player>.Instance.AdditionalSpeed;
            }
            // Reaching the player ends the intro. The focus camera's taunt is stopped and the
            // player gets InvincibleTimer 2, but only on the frame IsInIntroCinematic turns false.
            if (IsInIntroCinematic)
            {
                JabSingleton<GameCam>.Instance.FocusRivalCam.StopTaunt();
            }
            if (IsInIntroCinematic)
            {
                JabSingleton<Player>.Instance.InvincibleTimer = 2;
            }
            IsInIntroCinematic = false;
        }
        else if (_PlayerLead < 0)
        {
            // With the rival ahead by more than the window, it rides at half speed so the player
            // catches up; e.g. 12 gives 6.
            _Speed = (JabSingleton<Player>.Instance.MoveSpeed + JabSingleton<Player>.Instance.AdditionalSpeed) * 0.5f;
        }
        else if (_PlayerLead > 0.00001f)
        {
            // Leads below 0.0005 are caught above, so this branch covers a player ahead by at
            // least that much: triple speed, e.g. 12 gives 36.
            _Speed = (JabSingleton<Player>.Instance.MoveSpeed + JabSingleton<Player>.Instance.AdditionalSpeed) * 3f;
        }
        else
        {
            if (IsInIntroCinematic)
            {
                JabSingleton<Player>.Instance.InvincibleTimer = 2;
            }
            _Speed = JabSingleton<Player>.Instance.MoveSpeed + JabSingleton<Player>.Instance.AdditionalSpeed;
            if (IsInIntroCinematic)
            {
                JabSingleton<GameCam>.Instance.FocusRivalCam.StopTaunt();
            }
            IsInIntroCinematic = false;
        }

        _Orbiter.Speed = _Speed;


        //Do not use the pseudo intelligence during the intro cinematic
        if (m_state != State.RIDING && !IsInIntroCinematic)
        {
            //Add some AI, find a side distance that does not contain wall collisions
            float _ClosestDist = JabSingleton<PathNavigation>.Instance.BestSideDistance(m_targetSideDistance, _Orbiter.Path, _Orbiter.Alpha, 0.1f);

            //Move AI
            if ((_ClosestDist > _Orbiter.SideDistance && m_rightIntersects.Count == 0) ||
                (_ClosestDist < _Orbiter.SideDistance && m_leftIntersects.Count == 0))
            {
                // Steps toward _ClosestDist by TimeGameDeltaTime * 3, and only when no player
                // collider sits on that side, so the rival does not steer into the player.
                _Orbiter.SetSideDistance(JabMath.LinearMoveTowardsDeltaTime(_Orbiter.SideDistance, _ClosestDist, JabSingleton<JabTime>.Instance.TimeGameDeltaTime * 3));
            }
        }


        if (m_rightIntersects.Count > 0 || m_leftIntersects.Count > 0)
        {
            // Runs every frame while either list holds a collider; AttackPlayer starts nothing
            // while a kick animation is still playing.
            AttackPlayer();
        }
    }

    private void AttackPlayer()
    {
        if (!IsKicking)
        {
            StartCoroutine(AttackTime());
        }
    }

    //Removes everything except for the bike, used when the bike has crashed
    private void PutOutOfGame()
    {
        // Both crashes (kick and wreckage) come here; a rival removed by a reset is not counted.
        JabSingleton<GameManager>.Instance.NumRivalsKnockedThisGame++;
        // Trigger children are destroyed first, so no more TriggerEntered or TriggerLeft callbacks
        // reach this rival.
        foreach (JabParentCollisionInform _Inform in transform.GetComponentsInChildren<JabParentCollisionInform>())
        {
            Destroy(_Inform.gameObject);
        }

        collider.enabled = false;
        // Deactivates the whole parent hierarchy, which also stops its coroutines. Both callers
        // moved the ragdoll under TargetPopulate beforehand, so it stays active.
        transform.parent.gameObject.SetActive(false);
        transform.parent.gameObject.SetActiveRecursively(false);
        Orbiter.enabled = false;
        m_controller.enabled = false;
        this.enabled = false;
        // Destroys this object after 6 seconds; both callers also schedule the parent's
        // destruction at 6 seconds.
        Destroy(gameObject, 6);
    }

    private void DisableColliders()
    {
        // Stops the gravity pull, then disables every trigger child except those whose name
        // contains "Bip", moving each one it disables to Vector3.zero.
        GetComponent<GravityControlFaller>().enabled = false;
        foreach (JabParentCollisionInform _Inform in transform.GetComponentsInChildren<JabParentCollisionInform>())
        {
            if (_Inform.name.IndexOf("Bip") >= 0)
            {
                continue;
            }
            _Inform.collider.enabled = false;
            _Inform.Position = Vector3.zero;
        }
        Boot.gameObject.active = false;
        collider.enabled = false;
        // Besides disabling collider, moves the BoxCollider's center 10000 units down.
        GetComponent<BoxCollider>().center = Vector3.up * -10000;
    }

    private void ItemImpact()
    {

        // IsCrashing is shared with MakeCrash, so a rival crashes at most once even if both paths
        // fire.
        if (IsCrashing == true)
        {
            return;
        }
        // Reached only from the front trigger when wreckage leaves it, not from a kick;
        // IsEventfulCrash false sets this crash apart from MakeCrash.
        JabSingleton<ObjectiveManager>.Instance.CompleteObjective(ObjectiveID.KILLRIVALWITHOUTKICK);
        IsEventfulCrash = false;
        IsCrashing = true;


        DisableColliders();

        // Because the rival faces against the path, -30 * forward throws the ragdoll and bike 30
        // units along the path direction, plus 5 up.
        RagDoll.MakeRagdoll(transform.forward * -30 + Vector3.up * 5, 0);
        CreateDamagedBike(transform.forward * -30 + Vector3.up * 5);
        RagDoll.GetComponent<BikerRagdollTempNoCollision>().BeginTimer(0.2f);

        RagDoll.transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;

        Destroy(transform.parent.gameObject, 6);

        PutOutOfGame();
    }

    private void OnDestroy()
    {
        // Skipped once the GameManager singleton is no longer alive, so its Instance is not
        // touched during teardown.
        if (JabSingleton<GameManager>.IsAlive)
        {
            // Removing a new delegate with the same target and method unsubscribes the earlier
            // one.
            JabSingleton<GameManager>.Instance.OnGameReset -= new JabJect.EventOccured(OnGameReset);
            JabSingleton<GameManager>.Instance.OnMainMenu -= new JabJect.EventOccured(OnGameReset);
        }
    }

    /// <summary>
    /// Knocks the rival off the bike, throwing the ragdoll and the bike towards the best hit target
    /// </summary>
    public void MakeCrash(bool _RightSide)
    {
        if (IsCrashing)
        {
            return;
        }
        // Each kick crash adds 2 to the player's AdditionalSpeed.
        JabSingleton<Player>.Instance.AdditionalSpeed += 2;

        IsCrashing = true;
        IsEventfulCrash = true;

        DisableColliders();

        //Throw the rival away from the player
        Vector3 _SideImpact = transform.right;
        // _SideImpact is transform.right, flipped when the player's side distance is greater. Both
        // BestTarget and the fallback throw then aim opposite this vector.
        if (JabSingleton<Player>.Instance.Orbit.SideDistance > Orbiter.SideDistance)
        {
            _SideImpact *= -1;
        }

        Vector3 _TargetPoint = JabSingleton<RivalHitTargets>.Instance.BestTarget(Position, Orbiter.PathForward.normalized, _SideImpact);

        bool _RagdollComplete = false;
        if (_TargetPoint != Vector3.zero)
        {
            // Uses a target only if it is under 60 units away. With no target (BestTarget returns
            // zero) or a farther one, the fallback throw below applies.
            if ((Position - _TargetPoint).magnitude < 60)
            {
                // Worked example with Orbiter.Speed 20, KickPowerProp 1, distance 40 and gravity y
                // -9.81: 20 / 40 = 0.5, times 1.85 = 0.925. Then X = 40 / 2 * 0.925 = 18.5 toward
                // the target, and Y = 9.81 / 0.925 ≈ 10.6 up.
                float _Speed = Orbiter.Speed * JabSingleton<GameSettings>.Instance.KickPowerProp / (_TargetPoint - Position).magnitude;
                //Give the bike more impact
                _Speed *= 1.85f;

                float _X = (_TargetPoint - Position).magnitude / 2 * _Speed;
                float _Y = -Physics.gravity.y / _Speed;

                Vector3 _ImpactForward = (((_TargetPoint - Position).normalized) * _X) + (Vector3.up * _Y);

                CreateDamagedBike(_ImpactForward);
                RagDoll.MakeRagdoll(_ImpactForward, 0);
                _RagdollComplete = true;
            }
        }
        if (!_RagdollComplete)
        {
            // Fallback throw: 10 units opposite _SideImpact, 5 up, plus the path direction scaled
            // by the current orbit speed.
            RagDoll.MakeRagdoll((_SideImpact * -10) + Vector3.up * 5 + Orbiter.PathForward.normalized * Orbiter.Speed, 3);
            CreateDamagedBike((_SideImpact * -10) + Vector3.up * 5 + Orbiter.PathForward.normalized * Orbiter.Speed);
        }

        RagDoll.transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;

        Destroy(transform.parent.gameObject, 6);
        RagDoll.GetComponent<BikerRagdollTempNoCollision>().BeginTimer(0.05f);

        PutOutOfGame();
    }

    private void Taunt()
    {
        JabSingleton<GameCam>.Instance.FocusRivalCam.Begin();
        IsInIntroCinematic = true;
        JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.FocusRivalCam.camera;
        m_hasTaunted = true;
        Bike.CrossFade("drive-act-1");
        m_state = State.TAUNING;

        // Returns to INBATTLE after one play of drive-act-1, taking length divided by playback
        // speed, e.g. a 2 second clip at speed 0.5 waits 4 seconds. IsInIntroCinematic stays true
        // until Update finds the rival alongside the player.
        StartCoroutine(ResumeRiding(Bike["drive-act-1"].length / Bike["drive-act-1"].speed));
    }

    public bool IsInIntroCinematic { get; private set; }

    private IEnumerator TauntCallBack()
    {
        Bike.CrossFade("drive-act-1");
        StartCoroutine(ResumeRiding(Bike["drive-act-1"].length / Bike["drive-act-1"].speed));
        yield return new WaitForSeconds(Bike["drive-act-1"].length / Bike["drive-act-1"].speed);
        JabSingleton<GameCam>.Instance.FocusRivalCam.StopTaunt();

    }

    private bool PlayerOnRight
    {
        get
        {
            // True when the player's side distance is greater; equal side distances count as the
            // player being on the left.
            return JabSingleton<Player>.Instance.Orbit.SideDistance > m_controller.Orbiter.SideDistance;
        }
    }

    private float SideDistanceToPlayer
    {
        get
        {
            return Mathf.Abs(JabSingleton<Player>.Instance.Orbit.SideDistance - m_controller.Orbiter.SideDistance);
        }
    }

    private bool IsKicking
    {
        get { return Bike.IsPlaying("kickleft") || Bike.IsPlaying("kickright"); }
    }

    private IEnumerator AttackTime()
    {
        // Kicks toward the player's side. Playback speeds up by 0.1 for every 1000 units once more
        // than 1000 have been travelled, e.g. 3000 gives 1.3.
        m_state = State.KICKING;


        string anim = "kickright";
        if (!PlayerOnRight)
        {
            anim = "kickleft";
        }
        float _Speed = 1;

        if (JabSingleton<DistanceCounter>.Instance.DistanceTravelled > 1000)
        {
            _Speed += (JabSingleton<DistanceCounter>.Instance.DistanceTravelled / 1000) * 0.1f;
        }

        Bike[anim].speed = _Speed;
        Bike.Play(anim);
        float _Time = Bike[anim].length / Bike[anim].speed;

        StartCoroutine(ResumeRiding(_Time));
        // Damage lands 30% into the scaled clip, e.g. a 1 second clip at speed 1.3 lasts about
        // 0.77 seconds, so Kicked fires after about 0.23 seconds; ResumeRiding runs alongside.
        yield return new WaitForSeconds(_Time * 0.3f);
        //Do the damage to the player 
        JabSingleton<Player>.Instance.Kicked();
    }

    IEnumerator ResumeRiding(float length)
    {
        // Every taunt and kick ends here; since RIDING is never set again, the overtaking speed
        // applies only before the first taunt.
        yield return new WaitForSeconds(length);
        Bike.Play("drive");
        m_state = State.INBATTLE;
    }

    void OnControllerColliderHit(ControllerColliderHit _Col)
    {
    }

    private void TriggerEntered(Collider _Col, JabParentCollisionInform _Inform)
    {
        // Only Player-layer colliders are recorded. TriggerLeft removes without checking the
        // layer, and removing a collider that is absent from a List does nothing.
        if (_Col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            AddCollider(_Inform, _Col);
        }
    }

    private void TriggerLeft(Collider _Col, JabParentCollisionInform _Inform)
    {
        if (_Inform.name.IndexOf("Left") >= 0)
        {
            m_leftIntersects.Remove(_Col);
        }
        else if (_Inform.name.IndexOf("Right") >= 0)
        {
            m_rightIntersects.Remove(_Col);
        }
        else if (_Inform.name.IndexOf("Front") >= 0)
        {
            // The front trigger crashes the rival when a RoadWreckage collider leaves it, not when
            // it enters.
            if (_Col.GetComponent<RoadWreckage>())
            {
                ItemImpact();
            }
        }
    }

    private void AddCollider(JabParentCollisionInform _Inform, Collider _Col)
    {
        // Adds once per enter, so a collider that enters twice is listed twice and needs two exits
        // to clear.
        if (_Inform.name.IndexOf("Left") >= 0)
        {
            m_leftIntersects.Add(_Col);
        }
        else if (_Inform.name.IndexOf("Right") >= 0)
        {
            m_rightIntersects.Add(_Col);
        }
    }

    private IEnumerator ChangeSideDistance()
    {
        // Float Random.Range gives a wait of 2 to 5 seconds. A new target is picked only while
        // INBATTLE and outside the intro, and the chain ends when the GameObject is deactivated or
        // destroyed.
        yield return new WaitForSeconds(Random.Range(2f, 5f));
        if (m_state == State.INBATTLE && !IsInIntroCinematic)
        {
            m_targetSideDistance = JabMath.RandomFloatInRange(-6, 6);
        }
        StartCoroutine(ChangeSideDistance());
    }

    private void CreateDamagedBike(Vector3 _Velocity)
    {
        // Copies the bike mesh's position and rotation and this object's LocalScale, then parents
        // the copy under TargetPopulate (set in Start), outside the parent that PutOutOfGame
        // deactivates, and hides the live bike mesh.
        BikeExploder _DamagedBike = (Instantiate(Exploder.gameObject) as GameObject).GetComponent<BikeExploder>();
        _DamagedBike.transform.localScale = LocalScale;
        _DamagedBike.transform.position = BikeRender.transform.position;
        _DamagedBike.transform.rotation = BikeRender.transform.rotation;
        _DamagedBike.transform.parent = transform.parent.parent;
        _DamagedBike.SetVelocity(_Velocity);
        _DamagedBike.SetMaterial(BikeRender.material);
        BikeRender.enabled = false;
    }

    public State BikerState
    {
        get
        {
            return m_state;
        }
    }

}
