using UnityEngine;
using System.Collections.Generic;

public class GameManager : JabSingleton<GameManager>
{
	public Transform TargetPopulate;
	
	public JabUIObj Play;
	
	public JabUIObj Pause;

	public JabUIObj Upgrade;

	public JabUIObj Feedback;

	public JabUIObj Options;

	public JabUIObj Customize;

	public JabUIObj Quit;

	public JabUIObj Twitter;
	
	public TextMesh Cash;
	
	public GameObject[] TitleScreenStuff;
	
	public GameObject[] GameStuff;
	
	public GameObject[] UpgradeStuff;
	
	public GameObject[] ResultStuff;

	public GameObject[] OptionsStuff;

	public UpgradeScreen UpgradeRoot;

	public GameObject[] CustomizeStuff;

	public Material Skybox;
	
	public RandomPathConnector Connecter;
	
	public GameObject PurchaseZombieBucksScreen;

	public JabJect.EventOccured OnGameReset;

	public JabJect.EventOccured OnMainMenu;
	
	public int NumRivalsKnockedThisGame { get; set; }
	
	public bool IsInGameCutscene
	{
		get
		{
			return false;
		}
	}
	
	public enum GameState
	{
		Menu,
		InGame,
		Paused,
		Upgrades,
		Results,
		Options,
		Customize
	}
	
	GameState m_state = GameState.InGame;
	
	public void RestartGame()
	{
		if (OnGameReset != null) {
			OnGameReset(this, null);
		}
		print ("GAME RESTARETING");
		NumRivalsKnockedThisGame = 0;
		State = GameState.InGame; 
		
	}
	public void MainMenu()
	{
		if (OnMainMenu != null) {
			OnMainMenu(this, null);
		}
		State = GameState.Menu;
	}
	
	public void SetOptions()
	{
		JabSingleton<OptionsScreen>.Instance.SetOptions();
	}

	private void BoughtItem(JabJect _S, object _Item)
	{
		print ("PRODUCT BOUGHT: " + ((ItemPurchased)_Item).ItemID);
	}

	protected void Start ()
	{
		JabSingleton<JabInAppPurchase>.Instance.OnPurchase += BoughtItem;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		JabSingleton<JabberStats>.Instance.LogEvent("Game Began " + SZAdManager.DoAds, false);

		JabSingleton<OptionsScreen>.Instance.SetValuesFromOptions();

		RenderSettings.fog=true;
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogDensity = 0.01f;
		RenderSettings.fogStartDistance=0;
		RenderSettings.fogEndDistance=1000;
		RenderSettings.ambientLight = Color.white;
		RenderSettings.skybox = Skybox;
		RenderSettings.fogColor = new Color(1f,0.635294139f,0,0);

		State = GameState.Menu; 

		Play.ClickedDelegate += OnPlay;
		Upgrade.ClickedDelegate += OnUpgrade;
		Options.ClickedDelegate += OnOptions;
		Quit.ClickedDelegate += OnQuit;
		FocusOnCrash=false;
		Customize.ClickedDelegate += OnCustomize;

		Feedback.ClickedDelegate += SetEmail;
		Twitter.ClickedDelegate += GoTweet;

		UpgradeRoot.OnBackPressed+=OnBackFromUpgrade;
		Connecter.PreloadPaths(6);
	}

	private void OnQuit(JabUIObj _Obj)
	{
#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
#else
		Application.Quit();
#endif
	}

	private void GoTweet(JabUIObj _Obj)
	{
		Application.OpenURL("https://twitter.com/examplestudio");
	}

	private void SetEmail(JabUIObj _Obj)
	{
		Application.OpenURL("https://twitter.com/examplestudio");
	}

	public void StopCrashFocus()
	{
		FocusOnCrash = false;
		m_crashTimer = int.MaxValue;
		JabSingleton<GameCam>.Instance.IsFocusingOnCrash=false;
	}
	
	bool m_focusOnCrash=false;
	public bool FocusOnCrash
	{
		get { return m_focusOnCrash; }
		private set { m_focusOnCrash = value; }
	}
	
	public void ContinueCrashNormalSpeed()
	{
		if(JabSingleton<GameCam>.Instance.IsFocusingOnCrash == false) {
			m_crashTimer = 3f;
		}
		JabSingleton<GameCam>.Instance.IsFocusingOnCrash = true;
	}

	protected void Update ()
	{
		if(State == GameState.Menu) {
			if(Input.GetKeyDown(KeyCode.Escape)) {
#if UNITY_EDITOR
				UnityEditor.EditorApplication.isPlaying = false;
#else 
				Application.Quit();
#endif
			}
		}

		// pausing
		if(State == GameState.InGame || State == GameState.Paused) {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				JabSingleton<JabTime>.Instance.IsPaused = !JabSingleton<JabTime>.Instance.IsPaused;
			}
		}

		if(JabSingleton<RivalBike>.IsAlive) {
		if (JabSingleton<Player>.Instance.IsCrashing)
		{
			JabSingleton<JabTime>.Instance.TimeGameDeltaScale = 1f;
			JabSingleton<GameCam>.Instance.IsFocusingOnCrash=false;
		} else if(JabSingleton<RivalBike>.Instance.IsCrashing && JabSingleton<RivalBike>.Instance.IsEventfulCrash)
		{
			if(FocusOnCrash==false) FocusOnCrash=true;
			m_crashTimer = JabMath.LinearMoveTowards(m_crashTimer, 6f, 1f);
			if(m_crashTimer >= 6f){
				FocusOnCrash=false;
				Destroy(JabSingleton<RivalBike>.Instance.transform.parent.gameObject);
			}
			if(JabSingleton<GameCam>.Instance.IsFocusingOnCrash == true && FocusOnCrash) {
				JabSingleton<JabTime>.Instance.TimeGameDeltaScale = 0.1f;
			}
			else {
				JabSingleton<GameCam>.Instance.IsFocusingOnCrash=false;
				JabSingleton<JabTime>.Instance.TimeGameDeltaScale = 1f;
			}
		} else {
			JabSingleton<GameCam>.Instance.IsFocusingOnCrash=false;
						JabSingleton<JabTime>.Instance.TimeGameDeltaScale = JabMath.LinearMoveTowards(JabSingleton<JabTime>.Instance.TimeGameDeltaScale, 1f,
			                                                                              1f);}
		} else {
			m_crashTimer = 0;
			if(FocusOnCrash){
				FocusOnCrash=false;
				JabSingleton<GameCam>.Instance.IsFocusingOnCrash=false;
			}
			if(JabSingleton<Player>.Instance.IsCrashing) {
				JabSingleton<JabTime>.Instance.TimeGameDeltaScale = 1f;
			}
			else{
				JabSingleton<JabTime>.Instance.TimeGameDeltaScale = JabMath.MoveTowards(JabSingleton<JabTime>.Instance.TimeGameDeltaScale, 1f, 15, 0.00001f);
			}
		}	
    }

	private void FixedUpdate()
	{
		while(Connecter.IndexOfActivePath(JabSingleton<Player>.Instance.Orbit.Path) > 1) {
			Connecter.AddNewPathToEnd();
		}
		if(State==GameState.InGame){
			JabSingleton<GameSettings>.Instance.GameScore+=JabSingleton<DistanceCounter>.Instance.DistanceTravelledLastFixedUpdate;
		}
	}

	public void OnPause(JabUIObj _Obj)
	{
		JabSingleton<JabTime>.Instance.IsPaused = !JabSingleton<JabTime>.Instance.IsPaused;
	}

	public void OnBackFromUpgrade(JabJect _Obj, object _Data)
	{

	}

	private void OnCustomize(JabUIObj _Obj)
	{
		State = GameState.Customize;
	}


	public void OnOptions(JabUIObj _Obj)
	{
		State = GameState.Options;
	}
	
	public void OnUpgrade(JabUIObj _Obj)
	{
		State = GameState.Upgrades;
	}
	
	public void OnPlay(JabUIObj _Obj)
	{
		State = GameState.InGame;
	}
	
	public int CashAmount
	{
		get { return m_cash; } 
		set {
			m_cash = value;
			Cash.text = "$" + m_cash.ToString();
		}
	}
	
	void SetActiveInArray(GameObject[] _Objects, bool _Active)
	{
		foreach(GameObject o in _Objects) {
			o.SetActiveRecursively(_Active);
		}
	}

	public void GoBack()
	{
		State = m_previousState;
	}
	
	private int m_cash;

	private float m_crashTimer;
	
	public GameState PreviousState { get { return m_previousState; } }
	
	private GameState m_previousState;
	
	void OnDestroy()
	{
	}

	public GameState State
	{
		get { return m_state; }
		set
		{
			if (m_state!=value) {
				m_previousState = m_state;
			}
			m_state = value;
			if (m_state==GameState.InGame) {

				// prepare for ad to appear
				JabSingleton<SZAdManager>.Instance.PrepareFullScreen();

				EnableThisDisableAllElse(GameStuff);
				JabSingleton<Player>.Instance.OnPlay();
				// Set the Camera:
				JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.ChaseCam;
			} else if (m_state==GameState.Menu) {

				EnableThisDisableAllElse(TitleScreenStuff);
				JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.CoolCam;
				List<GameObject> children = new List<GameObject>();
				for(int i = 0; i<TargetPopulate.childCount; i++) {
					children.Add(TargetPopulate.GetChild(i).gameObject);
				}
				children.ForEach(delegate(GameObject obj) {
					Destroy(obj);
				});
			} else if (m_state==GameState.Upgrades) {
				EnableThisDisableAllElse(UpgradeStuff);
				JabSingleton<UpgradeScreen>.Instance.SlideIn();
				JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.UpgradeCam;
			} else if (m_state==GameState.Results) {
				JabSingleton<SZAdManager>.Instance.DisplayFullScreenAd();
				EnableThisDisableAllElse( ResultStuff);
				JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.ResultsCam;
			} else if (m_state==GameState.Options) {
				EnableThisDisableAllElse(OptionsStuff);
				JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.OptionsCam;
			} else if(m_state == GameState.Customize) {
				EnableThisDisableAllElse(CustomizeStuff);
				JabSingleton<GameCam>.Instance.TargetCamera = JabSingleton<GameCam>.Instance.CustomizeCam;
			}
		}
	}
	
	void EnableThisDisableAllElse(GameObject[] _ToEnable)
	{
		if (GameStuff!=(_ToEnable))
			SetActiveInArray(GameStuff, false);
		
		if (UpgradeStuff!=(_ToEnable))
			SetActiveInArray(UpgradeStuff, false);
		
		if (ResultStuff!=(_ToEnable))
			SetActiveInArray(ResultStuff, false);
		
		if (TitleScreenStuff!=(_ToEnable))
			SetActiveInArray(TitleScreenStuff, false);

		if (OptionsStuff!=_ToEnable)
			SetActiveInArray(OptionsStuff, false);

		if (CustomizeStuff != _ToEnable)
			SetActiveInArray(CustomizeStuff, false);
		
		SetActiveInArray(_ToEnable, true);
	}
}
