// The scene the engine would load: built in code, one object per component the scripts expect, wired
// through their public fields. Plain data; every rule stays in src/.
using System;
using UnityEngine;

static partial class Scene
{
	/// <summary>
	/// These fields carry objects from one builder to the next: Cameras needs player from
	/// PlayerRig, and the menus need manager, road, targetPopulate, gameCam and managers, so Build
	/// must call the builders in the order shown.
	/// </summary>
	static Camera gameCam, hudCam, tutCam;
	static Transform targetPopulate;
	static RandomPathConnector road;
	static PathOrbiter playerOrbit;
	static Player player;
	static GameManager manager;
	static GameObject managers;

	static int Layer(string name) { return LayerMask.NameToLayer(name); }

	// Builds the whole scene; its objects wake in creation order, as the engine would load them.
	public static void Build()
	{
		// Engine.LoadLevel clears the engine and calls Build again, so the roots from the last
		// build are dropped before new ones are added.
		roots.Clear();
		// Cached for Btn and UiCam, which put UI objects on this layer.
		GUI = Layer("GUI");
		// The project's layer settings: the bike on Player_Brick_NoCollide (charging, attacking, invincible) passes through bricks.
		Physics.IgnoreLayerCollision(Layer("Player_Brick_NoCollide"), Layer("Brick"));
		// The holder is made directly rather than through Root, so it is never in roots and never
		// activated; Runner.Place looks it up by the name "Prefabs" at the top level.
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		prefabs = holder.transform;

		Managers();
		Road();
		// GameManager comes before the rig and menus so that Menus can fill its fields; its place
		// in roots is also where the upgrade screen is moved to below.
		manager = Add<GameManager>(Root("GameManager"));
		targetPopulate = Root("TargetPopulate").transform;
		// A centre at -0.5 and a height of 1 put the floor's top at 0; the 200000-unit box keeps
		// the floor under the road however far the road runs.
		GameObject floor = Root("RunningFloor", 0, -0.5f, 0);
		floor.layer = Layer("RunningFloor");
		Box(floor, 200000, 1, 200000);
		PlayerRig();
		Cameras();
		Populators();
		Menus();

		// The upgrade screen starts (and pushes its slider out) before GameManager.Start hides it.
		GameObject upgrades = manager.UpgradeRoot.gameObject;
		roots.Remove(upgrades);
		// IndexOf is taken after the removal, so the upgrade root lands directly in front of
		// GameManager.
		roots.Insert(roots.IndexOf(manager.gameObject), upgrades);
		// Activating in list order wakes each root, with its active children, in that order.
		foreach (GameObject r in roots) r.SetActive(true);
	}

	static void Managers()
	{
		// The object is kept in managers so that Tutorials and Upgrades can add TutorialManager
		// and UpgradeTypes to it later.
		GameObject m = managers = Root("Managers");
		Add<JabTime>(m);
		Add<JabInput>(m);
		Add<JabberStats>(m);
		Add<GameSettings>(m);
		Add<PushToFloor>(m);
		Add<ObjectiveManager>(m).Goals = Goals();
		Add<JabInAppPurchase>(m);
		Add<CoinPurchaserCallBack>(m);
		Add<JabAdManager>(m);
		Add<SZAdManager>(m);
		Add<PathNavigation>(m);
		Add<RivalHitTargets>(m);
		Add<WeaponManager>(m);
	}

	// The objectives list: id, description, points, difficulty (the order new goals are picked in).
	static readonly string[] goals = {
		"SINGLEZOMBIEKILL|Kill a zombie|100|0", "DOUBLEZOMBIEKILL|Kill 2 zombies in one run|150|1",
		"TRIPLEZOMBIEKILL|Kill 3 zombies in one run|200|2", "QUADZOMBIEKILL|Kill 4 zombies in one run|250|3",
		"HUNDREDMETERS|Ride 100 meters|100|0", "FIVEHUNDREDMETERS|Ride 500 meters|250|2",
		"ONEK|Ride 1000 meters|500|4", "TWOTHOUSANDMETERS|Ride 2000 meters|1000|6",
		"BIKEKNOCKER|Kick a rival off his bike|500|3", "KILLRIVALWITHOUTKICK|Crash a rival without a kick|750|5",
		"DODGEGROUNDATTACK|Dodge a ground slam|300|2" };

	static ObjectiveManager.Objective[] Goals()
	{
		ObjectiveManager.Objective[] r = new ObjectiveManager.Objective[goals.Length];
		for (int i = 0; i < goals.Length; i++)
		{
			// Each row is split on '|', so "HUNDREDMETERS|Ride 100 meters|100|0" gives ID, Name
			// and IconName HUNDREDMETERS, Score 100 and Difficulty 0; an id that is not an
			// ObjectiveID makes Enum.Parse throw.
			string[] p = goals[i].Split('|');
			r[i] = new ObjectiveManager.Objective
			{
				ID = (ObjectiveID)Enum.Parse(typeof(ObjectiveID), p[0]), Name = p[0], Description = p[1],
				IconName = p[0], Score = int.Parse(p[2]), Difficulty = int.Parse(p[3])
			};
		}
		return r;
	}

	// Level road pieces (yaw only) over a flat RunningFloor; pieces not in use wait in the set.
	static void Road()
	{
		GameObject r = Root("Road");
		road = Add<RandomPathConnector>(r);
		GameObject s = Go("PathSet", r.transform);
		PathSet set = Add<PathSet>(s);
		road.PathSets = new[] { set };
		// There are nine pieces, all children of Road and all held by the one PathSet.
		ConnectPath[] pieces = new ConnectPath[9];
		for (int i = 0; i < pieces.Length; i++)
		{
			GameObject p = Go("Road" + (i + 1), r.transform);
			MegaShapeArc arc = Add<MegaShapeArc>(p);
			arc.normalizedInterp = true;
			// A spline is added only when the arc has none, so each piece ends up with at least
			// one.
			if (arc.splines.Count == 0) arc.NewSpline();
			GameObject mesh = Go("RoadMesh", p.transform);
			Rend(mesh, 12, 0.1f, 12);
			Add<MegaWorldPathDeform>(mesh);
			Add<MegaModifyObject>(mesh);
			pieces[i] = Add<ConnectPath>(p);
			RandomPath rp = Add<RandomPath>(p);
			rp.NumberOfKnots = 5;
			rp.KnotDistance = 25;
			rp.DirectionRange = new Vector3(12, 0, 0);
			rp.StretchAxis = MegaAxis.Z;
			rp.DeformTargets = new[] { mesh };
			Add<HideWhenNotActive>(p);
		}
		set.Paths = pieces;
	}

	static void PlayerRig()
	{
		// The orbiter that tracks the player's place on the road is a separate root, joined to the
		// Player only through player.Orbit.
		playerOrbit = Add<PathOrbiter>(Root("PlayerOrbit"));
		playerOrbit.Connecter = road;

		// At y 1, the 2-high CharacterController's bottom rests at 0, the floor's top.
		GameObject pl = Root("Player", 0, 1, 0);
		pl.layer = Layer("Player");
		CharacterController cc = Add<CharacterController>(pl);
		cc.height = 2;
		cc.radius = 0.5f;
		Audio(pl, Clip("Engine", 2)).loop = true;
		player = Add<Player>(pl);
		Add<PlayerRoot>(pl);
		player.Orbit = playerOrbit;
		player.OnHit = Clip("Hit");
		player.CrashSfx = Clip("Crash", 2);
		player.HoldUpWeaponSFX = Clips("HoldUp", 2);
		Transform fwd = Go("BikeForward", pl.transform).transform;
		player.BikeForward = fwd;
		player.UpperBodyRoot = Go("UpperBody", fwd, 0, 1, 0).transform;
		// Offsets are local to each parent, so Hand sits 0.9 along x and 0.2 up from UpperBody.
		player.LeftArmRoot = Go("LeftArm", player.UpperBodyRoot, 0.4f, 0.2f, 0).transform;
		player.Hand = Go("Hand", player.LeftArmRoot, 0.5f, 0, 0).transform;
		Add<ShotgunArm>(Go("Shotgun", player.Hand));
		GameObject pb = Root("PathBlocks");
		// PathBlocks has its own orbiter on the same road as the player.
		Add<PathOrbiter>(pb).Connecter = road;
		Add<PathIterativeBlocks>(pb);
	}

	static void Cameras()
	{
		GameObject g = Root("GameCam", 0, 4, -8);
		// The MainCamera tag makes this Camera.main, which Runner.CameraOf falls back to for
		// objects that have no camera of their own.
		g.tag = "MainCamera";
		gameCam = Cam(g, false);
		Audio(g, Clip("Music", 120)).loop = true;
		GameCam gc = Add<GameCam>(g);
		Transform f = player.BikeForward;
		// Each pose is a child of BikeForward, so it moves with the bike; the arguments are
		// position, pitch, yaw and, where given, field of view.
		gc.ChaseCam = Pose("ChaseCam", f, 0, 3, -7, 15, 0);
		gc.ChargeCam = Pose("ChargeCam", f, 0, 2, -5, 10, 0, 75);
		gc.JumpCamera = Pose("JumpCamera", f, 0, 5, -9, 25, 0);
		gc.CoolCam = Pose("CoolCam", f, 4, 2, 6, 10, -146, 50);
		gc.UpgradeCam = Pose("UpgradeCam", f, -4, 2, 5, 10, 140, 50);
		gc.ResultsCam = Pose("ResultsCam", f, 0, 8, -6, 45, 0);
		gc.OptionsCam = Pose("OptionsCam", f, 6, 3, 0, 20, -90);
		gc.CustomizeCam = Pose("CustomizeCam", f, 3, 1.5f, 3, 10, -135, 45);
		GameObject rc = Root("RivalCam");
		Cam(rc, false, false);
		gc.FocusRivalCam = Add<FocusRivalCam>(rc);

		// The lens sits 1 unit in front of the game camera it is drawn for.
		GameObject lense = Go("Lense", g.transform, 0, 0, 1);
		Rend(lense, 1.2f, 0.7f, 0.01f);
		BloodyLense bl = Add<BloodyLense>(lense);
		bl.ObjectCamera = gameCam;
		bl.SafeScale = lense.transform;
		bl.Bloods = new[] { Splat() };
		GameObject tc = Go("TargetCam", g.transform);
		Cam(tc, false, false);
		Add<ShotgunTargetManager>(tc).Target = Marker();

		GameObject pf = Root("PauseFunCam");
		Cam(pf, false, false);
		Add<PauseFunCam>(pf);
		Add<CashWadPlaceHolder>(Root("CashWadPlaceHolder"));
	}
}
