/*
 * Spawns ShotgunTarget copies from a prefab and holds the shotgun aim-and-radius upgrade level
 * that they read. The level is read at Start and again on every game reset and every return to the
 * main menu, so changes between runs take effect. Update copies the game camera's field of view
 * onto this object's camera each frame.
 */
using UnityEngine;

public class ShotgunTargetManager : JabSingleton<ShotgunTargetManager> {

    public ShotgunTarget Target;

    public float UpgradeProp { get; private set; }

    protected void Start()
    {
        JabSingleton<GameManager>.Instance.OnGameReset += OnReset;
        JabSingleton<GameManager>.Instance.OnMainMenu += OnReset;

        UpgradeProp = JabSingleton<GameSettings>.Instance.GetUpgradeProp(UpgradeTypes.UpgradeEnum.ShotgunAimAndRadius);

    }

    void OnReset(JabJect j, object o)
    {
        UpgradeProp = JabSingleton<GameSettings>.Instance.GetUpgradeProp(UpgradeTypes.UpgradeEnum.ShotgunAimAndRadius);
    }

    /// <summary>
    /// The copy is not parented here; ShotgunTarget attaches itself to _Object on its first Update.
    /// </summary>
    public ShotgunTarget AddTarget(GameObject _Object, Vector3 _LocalOffset)
    {
        ShotgunTarget target = ((GameObject)GameObject.Instantiate(Target.gameObject)).GetComponent<ShotgunTarget>();
        target.Target = _Object;
        target.LocalOffset = _LocalOffset;
        return target;
    }
    protected void Update()
    {
        camera.fieldOfView = GameCam.Instance.camera.fieldOfView;
        camera.fov = GameCam.Instance.camera.fov;
   
    }
}
