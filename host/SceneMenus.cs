// The screens: HUD, pause, tutorials, title, options, customize, upgrades and results, each seen
// through its own orthographic camera, high above the road.
using System.Collections.Generic;
using UnityEngine;

static partial class Scene
{
	/// <summary>
	/// Each screen's root is its own camera at y 5000, with screens 100 apart on x (Hud at 0,
	/// Results at 700). With orthographicSize 5, a camera sees from -5 to 5 on y around itself.
	/// Depth 1 draws it after cameras of lower depth.
	/// </summary>
	static GameObject UiCam(string name, float x, out Camera cam, bool on = true)
	{
		GameObject g = Root(name, x, 5000, 0);
		g.layer = GUI;
		cam = Cam(g, true, on);
		cam.depth = 1;
		return g;
	}

	/// <summary>
	/// A 6-by-1 button whose label sits on the same object as its sprite and collider.
	/// </summary>
	static T TextBtn<T>(string name, Transform p, float x, float y, Camera cam, string text) where T : JabUIObj
	{
		T b = Btn<T>(name, p, x, y, cam, 6, 1);
		Label(b.gameObject, text);
		return b;
	}

	static void Menus()
	{
		// Each builder reads fields set before it: Hud sets hudCam for Power, Pause reads gameCam,
		// and Tutorials sets tutCam before any Tutorial call.
		GameObject hud = Hud();
		GameObject pause = Pause();
		Tutorials();
		GameObject title = Title();
		GameObject options = Options();
		GameObject custom = Customize();
		GameObject upgrades = Upgrades();
		GameObject results = Results();
		// GameManager gets one object set per state; the pause and tutorial screens are not among
		// them.
		GameManager m = manager;
		m.TargetPopulate = targetPopulate;
		m.Connecter = road;
		m.Skybox = Mat("Skybox");
		m.TitleScreenStuff = new[] { title };
		m.GameStuff = new[] { hud };
		m.UpgradeStuff = new[] { upgrades };
		m.ResultStuff = new[] { results };
		m.OptionsStuff = new[] { options };
		m.CustomizeStuff = new[] { custom };
	}

	static GameObject Hud()
	{
		GameObject h = UiCam("Hud", 0, out hudCam);
		Transform t = h.transform;
		// At (8, 3.5), Pause sits near the top-right corner of the 10-high view.
		manager.Pause = Btn<PauseButton>("Pause", t, 8, 3.5f, hudCam, 1, 1);

		// PowerButtons sits at the HUD origin, so its buttons at local z 10 stand 10 in front of
		// hudCam, stacked at x 8 from y 3 down to -3.4.
		PowerButtonManager pm = Add<PowerButtonManager>(Go("PowerButtons", t));
		pm.ShotGunFire = Power("Shotgun", pm.transform, 1);
		pm.BoostPowerUp = Power("Boost", pm.transform, -1.2f);
		pm.Kick = Power("Kick", pm.transform, -3.4f);
		pm.Fist = Power("Fist", pm.transform, 3);

		// The speed-up button is wired to the player, not the HUD, and its Needle at z -0.1 draws
		// in front of the button face.
		SpeedUp su = player.SpeedUpButton = Btn<SpeedUp>("SpeedUp", t, -6, -3.5f, hudCam, 2, 2);
		su.Needle = Go("Needle", su.transform, 0, 0, -0.1f);
		Sprite(su.Needle, 0.1f, 0.9f);
		su.Engine = Audio(su.gameObject, Clip("EngineRev", 2));
		// Both direction buttons share one type; only MoveRight is flagged IsRightButton.
		player.MoveLeft = Btn<DirectionMoveButton>("MoveLeft", t, -7, -1.5f, hudCam, 1.4f, 1.4f);
		player.MoveRight = Btn<DirectionMoveButton>("MoveRight", t, 7, -1.5f, hudCam, 1.4f, 1.4f);
		player.MoveRight.IsRightButton = true;

		// The counters are added onto labels made by Text, so each one shares its object with its
		// text mesh.
		DistanceCounter dc = Add<DistanceCounter>(Text("Distance", t, 0, 4.3f, "0").gameObject);
		dc.MilestoneMarker = Milestone().gameObject;
		// The CashScoreInst given here is a template under the inactive Prefabs holder.
		Add<Cash>(Text("Cash", t, -3, 4.3f, "$0").gameObject).CashScoreInst = CashScore();
		CashWadCam wc = Add<CashWadCam>(h);
		// At z 7, the icon is nearer to hudCam than the buttons at 10.
		GameObject icon = Go("CashWadIcon", t, -7, 3.5f, 7);
		Sprite(icon, 0.8f, 0.5f);
		wc.CashWad = icon.transform;
		wc.CashText = Text("WadCash", t, -5.5f, 3.5f, "$0");

		GameObject meter = Go("BoostMeter", t, 3, 4, 10);
		BoostFadeIn bf = Add<BoostFadeIn>(meter);
		bf.ObjectCamera = hudCam;
		bf.Red = Mat("BoostRed");
		// The meter starts with the blue material as its current one.
		bf.Blue = bf.Mat = Mat("BoostBlue");
		GameObject body = Go("BoostBody", meter.transform);
		// Go already copies the GUI layer from the HUD root; the box below also makes the meter
		// body show up as tappable.
		body.layer = GUI;
		bf.BoostBody = Rend(body, 3, 0.6f, 0.1f);
		Box(body, 3, 0.6f, 0.2f);
		bf.GlowEnd = Sprite(Go("GlowEnd", meter.transform), 0.3f, 0.6f);
		bf.BoostText = Rend(Go("BoostText", meter.transform, 0, -0.6f, 0), 1.5f, 0.4f, 0.1f);
		// At z 11 the splatter lies behind the z-10 HUD, and at 20 by 12 it is larger than the
		// 10-high view.
		GameObject splat = Go("BloodSplatter", t, 0, 0, 11);
		Sprite(splat, 20, 12);
		Add<BloodSplatter>(splat);
		return h;
	}

	static PowerButton Power(string name, Transform p, float y)
	{
		PowerButton b = Btn<PowerButton>(name, p, 8, y, hudCam, 1.6f, 1.6f);
		// The count label at local z -0.1 draws over the button face, and Fill at 0.05 sits just
		// behind it.
		b.Text = Text(name + "Count", b.transform, 0.3f, -0.4f, "0", -0.1f);
		GameObject fill = Go("Fill", b.transform, 0, 0, 0.05f);
		Rend(fill, 1.6f, 1.6f, 0.05f);
		Add<CircularFadeOut>(fill);
		return b;
	}

	static CashScoreInst CashScore()
	{
		GameObject g = Prefab("CashScore");
		Rend(g, 0.5f, 0.5f, 0.05f);
		Label(g, "0");
		return Add<CashScoreInst>(g);
	}

	static GameObject Pause()
	{
		Camera cam;
		// The pause camera starts disabled, so its buttons fail Shown and cannot be tapped until
		// the camera is enabled.
		GameObject p = UiCam("PauseCam", 100, out cam, false);
		Transform t = p.transform;
		Btn("Resume", t, 0, 1.5f, cam, 3, 1);
		Btn("Options", t, 0, 0, cam, 3, 1);
		Btn("Quit", t, 0, -1.5f, cam, 3, 1);
		Go("PauseNav", t, 0, 0, 10);
		PauseCam pc = Add<PauseCam>(p);
		pc.GameCam = gameCam;
		// At z 12, FadedBg lies behind the pause buttons at 10.
		pc.FadedBg = Sprite(Go("FadedBg", t, 0, 0, 12), 20, 12);
		pc.Display = ObjectiveWindow();
		return p;
	}

	static void Tutorials()
	{
		UiCam("TutorialCam", 200, out tutCam);
		// TutorialManager goes on the Managers object, which Managers() has already made.
		TutorialManager tm = Add<TutorialManager>(managers);
		// Three tips share the HealthTutorial type, so Tutorial gives each of them a Continue
		// button.
		tm.HealthTutorial = Tutorial<HealthTutorial>("HealthTutorial", "A zombie hit costs you health. Charge through them instead!");
		tm.StompTutorial = Tutorial<HealthTutorial>("StompTutorial", "Land on zombies to stomp them and start a charge!");
		tm.ChargeTutorial = Tutorial<HealthTutorial>("ChargeTutorial", "Charging: zombies in your way explode and pay cash.");
		tm.RivalKick = Tutorial<RivalKickTutorial>("RivalKickTutorial", "A rival! Tap Kick when he is beside you.");
		ShotgunTutorialBit sg = tm.ZombieBit = Tutorial<ShotgunTutorialBit>("ShotgunTutorial", "Shotgun! Tap the fire button to shoot the marked zombie behind you.");
		sg.TargetZombie = zombie;
	}

	static T Tutorial<T>(string name, string tip) where T : TutorialBit
	{
		// The template's local position equals TutorialCam's position because the Prefabs holder
		// sits at the origin, so its tip, at local z 10, lies 10 in front of that camera.
		GameObject g = Prefab(name, 200, 5000, 0);
		g.layer = GUI;
		Text("Tip", g.transform, 0, 1.5f, tip);
		T bit = Add<T>(g);
		// Only HealthTutorial bits get a Continue button, and it is seen through tutCam.
		if (bit is HealthTutorial) (bit as HealthTutorial).Continue = Btn("Continue", g.transform, 0, -2, tutCam, 3, 1);
		return bit;
	}

	static GameObject Title()
	{
		Camera cam;
		GameObject g = UiCam("Title", 300, out cam);
		Transform t = g.transform;
		GameObject splash = Go("Splash", t, 0, 0, 10);
		TitleScreen ts = Add<TitleScreen>(splash);
		Sprite(Go("Logo", splash.transform, 0, 3.2f, 0), 8, 2);
		GameManager m = manager;
		m.Play = Btn("Play", t, 0, 1.5f, cam, 3, 1.2f);
		m.Upgrade = Btn("Upgrade", t, 0, 0, cam, 3, 1.2f);
		m.Options = Btn("Options", t, 0, -1.5f, cam, 3, 1.2f);
		m.Customize = Btn("Customize", t, 0, -3, cam, 3, 1.2f);
		m.Quit = Btn("Quit", t, -7, -4, cam);
		m.Feedback = Btn("Feedback", t, 7, -4, cam);
		m.Twitter = Btn("Twitter", t, 7, -2.5f, cam);
		// The purchase buttons are given the TitleScreen on Splash, not the title root.
		Btn<PurchaseCoins>("Coins", t, -7, 1.5f, cam).Title = ts;
		Btn<PurchasePointDoubler>("PointDoubler", t, -7, 0, cam).Screen = ts;
		Btn<PurchaseFullversionButton>("FullVersion", t, -7, -1.5f, cam).Screen = ts;

		// The buy screen sits at x 300, like the Title camera; with z -1 its buttons land at z 9,
		// one unit nearer than the title's own buttons at 10.
		GameObject buy = Prefab("BuyCoins", 300, 5000, -1);
		buy.layer = GUI;
		Add<PurchaseZombieBucksRoot>(buy).Back = Btn("Back", buy.transform, 0, -4.2f, cam);
		string[] packs = { "5000", "30000", "300000", "1000000" };
		for (int i = 0; i < packs.Length; i++)
		{
			// x = -6 + 4i spreads the four packs at -6, -2, 2 and 6.
			PurchaseCoinButton b = Btn<PurchaseCoinButton>("Coins" + packs[i], buy.transform, -6 + 4 * i, 3.8f, cam, 3, 1);
			// The id is AdDisableName with "disableads" replaced by "purchasecash1" for the first
			// pack through "purchasecash4" for the last.
			b.PurchaseID = PurchaseFullversionButton.AdDisableName.Replace("disableads", "purchasecash" + (i + 1));
			Text("Price", b.transform, 0, 0, "$" + packs[i], -0.1f);
		}
		m.PurchaseZombieBucksScreen = buy;
		return g;
	}

	static GameObject Options()
	{
		Camera cam;
		GameObject g = UiCam("Options", 400, out cam);
		Transform t = g.transform;
		OptionsScreen o = Add<OptionsScreen>(g);
		o.Back = Btn("Back", t, -7, -4, cam);
		// The Controls button is not stored on OptionsScreen; the labels show starting values.
		TextBtn<OnScreenControls>("Controls", t, 0, 3.5f, cam, "Controls: Tilt");
		o.TiltSensitivity = TextBtn<JabUiButton>("TiltSensitivity", t, 0, 2, cam, "Tilt Sensitivity: 2");
		o.MusicVolume = TextBtn<JabUiButton>("MusicVolume", t, 0, 0.5f, cam, "Music Volume: 2");
		o.SFXVolume = TextBtn<JabUiButton>("SFXVolume", t, 0, -1, cam, "SFX Volume: 0");
		o.RestartTutorial = TextBtn<JabUiButton>("RestartTutorial", t, 0, -2.5f, cam, "Restart Tutorials");
		return g;
	}

	static GameObject Customize()
	{
		Camera cam;
		GameObject g = UiCam("Customize", 500, out cam);
		Transform t = g.transform;
		CustomizeScreen c = Add<CustomizeScreen>(g);
		Text("RiderLabel", t, 0, 1, "Rider");
		Text("BikeLabel", t, 0, -1, "Bike");
		c.PreviousBiker = Btn("PrevBiker", t, -7, 1, cam);
		c.NextBiker = Btn("NextBiker", t, 7, 1, cam);
		c.PreviousMotorcycle = Btn("PrevBike", t, -7, -1, cam);
		c.NextMotorcycle = Btn("NextBike", t, 7, -1, cam);
		c.ChangeBikeType = Btn("BikeType", t, 0, -3, cam, 3, 1);
		c.Back = Btn("Back", t, -7, -4, cam);
		// There are three materials of each kind, numbered from 1: Rider1, Rider2 and Rider3, and
		// so on.
		c.BikerMaterials = Mats("Rider", 3);
		c.MotorcycleMaterials = Mats("Cruiser", 3);
		c.SportBikerMaterials = Mats("SportRider", 3);
		c.SportMotorcycleMaterials = Mats("SportBike", 3);
		c.SportBike = Bike("SportBike", true);
		c.CruiserBike = Bike("CruiserBike", false);
		return g;
	}

	static readonly string[] upgrades = {
		"ChargeVolume|Charge Volume|Charges last longer|500,1000,2000,4000",
		"ShotgunAimAndRadius|Shotgun Aim|Wider aim, longer range|750,1500,3000,6000",
		"KickPowerUpgrade|Kick Power|Kick harder and faster|500,1000,2000,4000,8000",
		"ShotgunCocker|Shotgun Cocker|Reload faster|1000,2000,4000",
		"ChargeTanks|Charge Tank|One stored charge|250" };

	static GameObject Upgrades()
	{
		Camera cam;
		// The upgrades camera starts disabled; Build later moves this root ahead of GameManager.
		GameObject g = UiCam("Upgrades", 600, out cam, false);
		Transform t = g.transform;
		UpgradeScreen us = manager.UpgradeRoot = Add<UpgradeScreen>(g);
		us.Back2 = Btn("Back", t, -7, -4, cam);
		GameObject list = Go("UpgradeList", t, 0, 0, 10);
		list.layer = GUI;
		SlideInUpgrades slide = us.Slider = Add<SlideInUpgrades>(list);
		slide.ObjectCamera = cam;
		// The background at local y -15 and 40 high spans y -35 to 5 in list space, and the list's
		// box, centred at the same y, covers the same span.
		slide.UpgradeBG = Rend(Go("UpgradeBG", list.transform, 0, -15, 1), 10, 40, 0.1f);
		Box(list, 10, 40, 0.1f).center = new Vector3(0, -15, 1.5f);
		Add<ScrollArea>(list).ObjectCamera = cam;
		Add<CashReserveDisplay>(Text("SavedCash", t, -6, 4.3f, "$0").gameObject);
		GamepadScreenNave nav = Add<GamepadScreenNave>(Go("UpgradeNav", t));
		GamepadScreenNave.Column.Control back = new GamepadScreenNave.Column.Control { UIElement = us.Back2.GetComponent<tk2dSprite>() };
		// The navigator starts with Back alone in the first column and an empty second column.
		nav.Columns = new[] {
			new GamepadScreenNave.Column { Elements = new[] { back } },
			new GamepadScreenNave.Column { Elements = new GamepadScreenNave.Column.Control[0] } };

		UpgradeTypes ut = Add<UpgradeTypes>(managers);
		ut.PortionScrollAreaRoot = list.transform;
		ut.Navigator = nav;
		ut.UpgradeControl = UpgradeRow();
		List<UpgradeTypes.UpgradeNames> table = new List<UpgradeTypes.UpgradeNames>();
		foreach (string row in upgrades)
		{
			// For example, "ChargeTanks|Charge Tank|One stored charge|250" gives the icon
			// ChargeTanksIcon and Costs {250}. A single cost makes Commodity true, while
			// KickPowerUpgrade's five costs leave it false. A cost that is not an integer makes
			// int.Parse throw.
			string[] p = row.Split('|');
			UpgradeTypes.UpgradeNames u = new UpgradeTypes.UpgradeNames
			{
				UpgradeName = (UpgradeTypes.UpgradeEnum)System.Enum.Parse(typeof(UpgradeTypes.UpgradeEnum), p[0]),
				UpgradeDisplayName = p[1], Description = p[2], UpgradeIcon = p[0] + "Icon",
				Costs = System.Array.ConvertAll(p[3].Split(','), int.Parse)
			};
			u.Commodity = u.Costs.Length == 1;
			table.Add(u);
		}
		ut.Upgrades = table.ToArray();
		return g;
	}

	static UpgradeRoot UpgradeRow()
	{
		GameObject r = Prefab("UpgradeControl");
		r.layer = GUI;
		Transform t = r.transform;
		UpgradeRoot ur = Add<UpgradeRoot>(r);
		Rend(Go("BG", t), 10, 5, 0.1f);
		string[] icons = new string[upgrades.Length];
		// The icon sprite's name list holds every upgrade's icon, in table order.
		for (int i = 0; i < icons.Length; i++) icons[i] = upgrades[i].Split('|')[0] + "Icon";
		ur.IconSprite = Sprite(Go("Icon", t, -4, 0, -0.1f), 1, 1, icons);
		Text("Title", t, -1, 1.5f, "", -0.1f);
		Text("Description", t, -1, 0.5f, "", -0.1f);
		JabUiButton b = Btn("Button", t, 3.5f, -1, null, 2, 1);
		// Btn places buttons at z 10 for a UI camera, but this row is a template with no camera,
		// so the button is moved to z -0.2, in front of the row's background.
		b.transform.localPosition = new Vector3(3.5f, -1, -0.2f);
		Add<UpgradeButton>(b.gameObject).CostText = Text("Cost", b.transform, 0, 0, "", -0.1f);
		// The segment is its own template rather than a child of the row, and UpgradeBar holds its
		// UpgradeBit.
		GameObject seg = Prefab("UpgradeSegment");
		Rend(seg, 0.5f, 0.3f, 0.1f);
		GameObject lit = Go("Light", seg.transform, 0, 0, -0.05f);
		Sprite(lit, 0.5f, 0.3f);
		// Runner's screen text counts lit segments by whether Light is active.
		Add<UpgradeBit>(seg).Light = lit;
		Add<UpgradeBar>(Go("Bar", t, -3, -1.5f, -0.1f)).UpgradeSegment = seg.GetComponent<UpgradeBit>();
		Add<NumStock>(Text("Stock", t, -3, -1.5f, "0", -0.1f).gameObject);
		return ur;
	}

	static ObjectiveDisplay ObjectiveWindow()
	{
		// Pause and Results each call this, so two "Objectives" and two "ObjectiveBit" templates
		// exist.
		GameObject w = Prefab("Objectives");
		Rend(w, 3, 2, 0.05f);
		ObjectiveDisplay d = Add<ObjectiveDisplay>(w);
		GameObject bit = Prefab("ObjectiveBit");
		ObjectiveBit ob = Add<ObjectiveBit>(bit);
		Transform t = bit.transform;
		ob.Description = Text("Objective", t, -0.3f, 0, "", -0.01f);
		ob.ScoreToGive = Text("Points", t, 1.2f, 0, "0", -0.01f);
		ob.Icon = Sprite(Go("Icon", t, -1.3f, 0, -0.01f), 0.3f, 0.3f);
		// The stamp at -0.02 is in front of StampBg at -0.015, and both are in front of the text
		// at -0.01. Runner reads the description through the stamp's parent, so the stamp must
		// stay a direct child of the bit.
		GameObject stamp = Go("Stamp", t, 1.2f, 0, -0.02f);
		Sprite(stamp, 0.5f, 0.3f);
		CompletedStamp cs = Add<CompletedStamp>(stamp);
		cs.Background = Sprite(Go("StampBg", t, 1.2f, 0, -0.015f), 0.5f, 0.3f);
		ob.Completed = cs;
		d.Bit = ob;
		return d;
	}

	static GameObject Results()
	{
		Camera cam;
		GameObject g = UiCam("Results", 700, out cam);
		Transform t = g.transform;
		ResultScreen rs = Add<ResultScreen>(g);
		// The three buttons run across the bottom at x -5, 0 and 5.
		rs.PlayButton = Btn("PlayAgain", t, -5, -4, cam, 3, 1);
		rs.UpgradeButton = Btn("Upgrade", t, 0, -4, cam, 3, 1);
		rs.MainMenu = Btn("MainMenu", t, 5, -4, cam, 3, 1);
		rs.CashGained = Text("CashGained", t, 0, 4.2f, "");
		GameObject bit = Prefab("ProgressBit");
		Add<ProgressBit>(bit).Lit = Sprite(Go("Lit", bit.transform), 0.8f, 0.4f);
		ProgressBar pb = Add<ProgressBar>(Go("Progress", t, 0, -2.5f, 10));
		pb.Bit = bit.GetComponent<ProgressBit>();
		rs.Progress = pb;
		// Results keeps its own window's object, apart from the one in the pause screen's Display.
		rs.ObjectiveWindow = ObjectiveWindow().gameObject;
		return g;
	}
}
