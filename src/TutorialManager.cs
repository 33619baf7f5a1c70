/*
 * Shows each gameplay tutorial at most once. Start loads a done flag for each tutorial from
 * PlayerPrefs. Each Do method, called from game code, spawns its prefab only when its flag is
 * unset, then sets the flag both in memory and in PlayerPrefs, so later calls in the same run and
 * in later runs skip it. The shotgun tutorial keeps separate flags for controller and touch play,
 * and ResetTutorial clears every flag.
 */
using UnityEngine;

public class TutorialManager : JabSingleton<TutorialManager> {

    private const string ShotgunTutorialPref = "ShotgunTutorialPref";
    private const string ShotgunTutorialPrefController = "ShotgunTutorialPrefController";
    private const string HealthTutorialPref = "HealthTutorialPref";
    private const string RivalKickTutorialPref = "RivalKickTutorialPref";
    private const string RivalKickTutorialPrefController = "RivalKickTutorialPrefController";
    private const string StompTutorialPref = "StompTutorialPref";
    private const string ChargeDoneTutorialPref = "ChargeDoneTutorialPref";

    public ShotgunTutorialBit ZombieBit;
    public HealthTutorial HealthTutorial;
    public RivalKickTutorial RivalKick;
    /// <summary>
    /// The stomp and charge panels use the HealthTutorial component, so they close with their
    /// Continue button.
    /// </summary>
    public HealthTutorial StompTutorial;

    public HealthTutorial ChargeTutorial;

    bool m_shotgunDone = false;
    bool m_healthDone = false;
    bool m_rivalKickDone = false;
    bool m_stompDone = false;

    bool m_rivalKickControllerDone = false;
    bool m_shotgunControllerDone = false;

    bool m_chargeDone = false;

    protected void Start()
    {
        // A missing key reads as 0, so on a fresh install every tutorial counts as not yet shown.
        m_shotgunDone = PlayerPrefs.GetInt(ShotgunTutorialPref) == 1;
        m_healthDone = PlayerPrefs.GetInt(HealthTutorialPref) == 1;
        m_rivalKickDone = PlayerPrefs.GetInt(RivalKickTutorialPref) == 1;
        m_stompDone = PlayerPrefs.GetInt(StompTutorialPref) == 1;
        m_chargeDone = PlayerPrefs.GetInt(ChargeDoneTutorialPref) == 1;

        m_rivalKickControllerDone = PlayerPrefs.GetInt(RivalKickTutorialPrefController) == 1;
        m_shotgunControllerDone = PlayerPrefs.GetInt(ShotgunTutorialPrefController) == 1;
    }

    public void DoChargeTutorial()
    {
        // The charge tutorial has no extra conditions and shows on the first call.
        if (!m_chargeDone)
        {
            GameObject.Instantiate(ChargeTutorial.gameObject);
            m_chargeDone = true;
            PlayerPrefs.SetInt(ChargeDoneTutorialPref, 1);
        }
    }

    public void DoShotgunTutorial()
    {
        // With a custom controller, the tutorial shows once unless a RivalBike is alive. With
        // touch controls, it shows once the shotgun power button is active. Each mode has its own
        // flag, so a player who switches modes sees it once more.
        if (JabInput.Instance.CustomControllerConnected)
        {
            if (!m_shotgunControllerDone && !JabSingleton<RivalBike>.IsAlive)
            {
                GameObject.Instantiate(ZombieBit.gameObject);
                m_shotgunControllerDone = true;
                PlayerPrefs.SetInt(ShotgunTutorialPrefController, 1);                
            }
        }
        else
        {
            if (!m_shotgunDone && JabSingleton<PowerButtonManager>.Instance.ShotgunActive)
            {
                GameObject.Instantiate(ZombieBit.gameObject);
                m_shotgunDone = true;
                PlayerPrefs.SetInt(ShotgunTutorialPref, 1);
            }
        }
        
    }

    public void DoRivalKickTutorial()
    {
        if (!m_rivalKickDone)
        {
            GameObject.Instantiate(RivalKick.gameObject);
            m_rivalKickDone = true;
            PlayerPrefs.SetInt(RivalKickTutorialPref, 1);                               
        }
    }

    public void DoStompTutorial()
    {
        if (!m_stompDone)
        {
            GameObject.Instantiate(StompTutorial.gameObject);
            m_stompDone = true;
            PlayerPrefs.SetInt(StompTutorialPref, 1);                               
        }
    }
    public void DoHealthTutorial()
    {
        if (!m_healthDone)
        {
            GameObject.Instantiate(HealthTutorial.gameObject);
            m_healthDone = true;
            PlayerPrefs.SetInt(HealthTutorialPref, 1);                           
        }
    }

    /// <summary>
    /// Clears the flags both in PlayerPrefs and in memory, so tutorials show again in this run as
    /// well.
    /// </summary>
    public void ResetTutorial()
    {
        PlayerPrefs.SetInt(ShotgunTutorialPref,0);
        m_shotgunDone = false;
        PlayerPrefs.SetInt(HealthTutorialPref,0);
        m_healthDone = false;
        PlayerPrefs.SetInt(RivalKickTutorialPref,0);
        m_rivalKickDone = false;
        PlayerPrefs.SetInt(ShotgunTutorialPrefController,0);
        m_shotgunControllerDone = false;
        PlayerPrefs.SetInt(RivalKickTutorialPrefController,0);
        m_rivalKickControllerDone = false;
        PlayerPrefs.SetInt(ChargeDoneTutorialPref,0);
        m_chargeDone = false;
        PlayerPrefs.SetInt(StompTutorialPref,0);
        m_stompDone = false;
    }

    /// <summary>
    /// Reports only the touch kick flag; the controller kick flag plays no part.
    /// </summary>
    public bool IsKickTutorialDone
    {
        get
        {
            return m_rivalKickDone;
        }
    }
}
