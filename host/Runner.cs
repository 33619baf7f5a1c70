// The start's command interpreter: turns the player's command lines into engine input, runs the
// frame loop in game time (60 frames a second) and builds the screen text. Tests drive it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Runner
{
	const float Frame = 1f / 60f;
	static readonly Dictionary<string, AndroidKeyCode> padNames = new Dictionary<string, AndroidKeyCode>(StringComparer.OrdinalIgnoreCase) {
		{ "AButton", AndroidKeyCode.BUTTON_A }, { "BButton", AndroidKeyCode.BUTTON_B }, { "XButton", AndroidKeyCode.BUTTON_X },
		{ "YButton", AndroidKeyCode.BUTTON_Y }, { "R1", AndroidKeyCode.BUTTON_R1 }, { "L1", AndroidKeyCode.BUTTON_L1 },
		{ "R2", AndroidKeyCode.BUTTON_R2 }, { "L2", AndroidKeyCode.BUTTON_L2 }, { "DPadUp", AndroidKeyCode.DPAD_UP },
		{ "DPadDown", AndroidKeyCode.DPAD_DOWN }, { "DPadLeft", AndroidKeyCode.DPAD_LEFT }, { "DPadRight", AndroidKeyCode.DPAD_RIGHT } };

	readonly StringBuilder m_out = new StringBuilder();
	Vector3 m_mouse;

	public bool Done { get { return Engine.QuitRequested; } }

	// A fresh start of the game, as if the process began: the scene is built and its first frame run.
	public Runner(string prefsPath, int? seed = null)
	{
		Engine.Log = s => m_out.AppendLine(s);
		Engine.Reset();
		Engine.QuitRequested = false;
		Input.SetMouse(Vector3.zero, false);
		foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) Input.SetKey(k, false);
		Input.SetAcceleration(Vector3.zero);
		Input.SetTouches(null);
		MogaInput.Disconnect();
		SZAdManager.DoAds = true;
		if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
		PlayerPrefs.FilePath = prefsPath;
		PlayerPrefs.Load();
		Engine.LoadLevel = name => { Engine.Clear(); Scene.Build(); };
		Scene.Build();
		Frames(1);
	}

	// Runs each command line in turn (stopping once the game has quit); returns what was printed.
	public string Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			if (Done) break;
			m_out.AppendLine("> " + line);
			try { Command(line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { m_out.AppendLine("? " + e.Message); }
		}
		string s = m_out.ToString();
		m_out.Clear();
		return s;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	void Frames(int n)
	{
		for (int i = 0; i < n && !Done; i++) Engine.Step(Frame);
	}

	void Wait(string seconds) { Frames((int)Math.Round(F(seconds) / Frame)); }

	// A key or button held for the given seconds: at least one frame.
	void Hold(string seconds) { Frames(Math.Max(1, (int)Math.Round(F(seconds) / Frame))); }

	void Command(string[] a)
	{
		if (a.Length == 0) return;
		switch (a[0].ToLowerInvariant())
		{
			case "tap": Press(a[1]); Frames(1); Mouse(false); Frames(1); break;
			case "hold": Press(a[1]); Frames(1); break;
			case "release": Mouse(false); Frames(1); break;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
				Input.SetKey(k, true);
				Hold(a[2]);
				Input.SetKey(k, false);
				break;
			case "tilt": Input.SetAcceleration(new Vector3(F(a[1]), F(a[2]), F(a[3]))); break;
			case "pad": Pad(a); break;
			case "wait": Wait(a[1]); break;
			case "place": Place(a[1], F(a[2]), a.Length > 3 ? F(a[3]) : 0); break;
			case "screen": m_out.Append(ScreenText()); break;
			case "quit": Engine.QuitRequested = true; break;
			default: m_out.AppendLine("? unknown command: " + a[0]); break;
		}
	}

	void Pad(string[] a)
	{
		string what = a[1];
		if (what.Equals("connect", StringComparison.OrdinalIgnoreCase)) MogaInput.Connect();
		else if (what.Equals("disconnect", StringComparison.OrdinalIgnoreCase)) MogaInput.Disconnect();
		else if (what.Equals("axis", StringComparison.OrdinalIgnoreCase))
		{
			MogaInput.SetAxis(MogaAxisCode.X, F(a[2]));
			MogaInput.SetAxis(MogaAxisCode.Y, F(a[3]));
			MogaInput.SetAxis(MogaAxisCode.Z, F(a[4]));
		}
		else
		{
			AndroidKeyCode code;
			if (!padNames.TryGetValue(what, out code)) code = (AndroidKeyCode)Enum.Parse(typeof(AndroidKeyCode), what, true);
			MogaInput.SetButton(code, true);
			Hold(a[2]);
			MogaInput.SetButton(code, false);
		}
	}

	void Mouse(bool down) { Input.SetMouse(m_mouse, down); }

	// Puts the mouse down over the named object's collider, as its camera shows it.
	void Press(string name)
	{
		Collider c = Find(name);
		if (c == null) throw new ArgumentException("nothing tappable named " + name);
		m_mouse = CameraOf(c.gameObject).WorldToScreenPoint(c.bounds.center);
		Mouse(true);
	}

	static Camera CameraOf(GameObject g)
	{
		JabUIObj ui = g.GetComponent<JabUIObj>();
		if (ui != null && ui.ObjectCamera != null) return ui.ObjectCamera;
		for (Transform t = g.transform; t != null; t = t.parent)
			if (t.GetComponent<Camera>() != null) return t.GetComponent<Camera>();
		return Camera.main;
	}

	// Shown: active, its renderer (if any) on, and seen through an enabled camera.
	static bool Shown(GameObject g)
	{
		Camera cam = CameraOf(g);
		return g.activeInHierarchy && (g.renderer == null || g.renderer.enabled) && cam != null && cam.enabled;
	}

	// What can be tapped: enabled colliders of shown UI objects (tappable scripts or the GUI layer).
	static List<Collider> Tappables()
	{
		List<Collider> r = new List<Collider>();
		int gui = LayerMask.NameToLayer("GUI");
		foreach (GameObject g in Engine.AllGameObjects)
		{
			Collider c = g.collider;
			JabUIObj ui = g.GetComponent<JabUIObj>();
			if (c != null && c.enabled && (ui != null ? ui.enabled : g.layer == gui) && Shown(g)) r.Add(c);
		}
		return r;
	}

	// "Name" or, when several share it, "Name#2" for the second in scene order.
	static Collider Find(string name)
	{
		int hash = name.LastIndexOf('#'), nth = 1;
		if (hash > 0)
		{
			nth = int.Parse(name.Substring(hash + 1));
			name = name.Substring(0, hash);
		}
		foreach (Collider c in Tappables())
			if (c.name == name && --nth == 0) return c;
		return null;
	}

	// Lays a copy of a scene template (a prop or enemy the populators place) AHEAD units in front of the player
	// along its road, through the prop's own Place as EnemyPopulate.DoPlace lays it; SIDE to the right stands
	// where the prop keeps the orbiter's side (the populators' props draw their own).
	static void Place(string name, float ahead, float side)
	{
		Transform t = null;
		foreach (GameObject g in Engine.AllGameObjects) if (g.name == "Prefabs" && g.transform.parent == null) t = g.transform.Find(name);
		if (t == null || t.GetComponent<RoadProp>() == null) throw new ArgumentException("no prop named " + name);
		PathOrbiter p = JabSingleton<Player>.Instance.Orbit, o = new GameObject("Placer").AddComponent<PathOrbiter>();
		o.Connecter = p.Connecter;
		o.Path = p.Path;
		o.SetAlpha(p.Alpha);
		o.OffsetByAlphaGuesstimate(ahead);
		o.SetSideDistance(side);
		RoadProp prop = ((GameObject)UnityEngine.Object.Instantiate(t.gameObject)).GetComponent<RoadProp>();
		prop.DoSideDistance = false;
		prop.transform.position = o.SidePathPosition + Vector3.up;
		prop.Place(o);
		prop.transform.parent = JabSingleton<GameManager>.Instance.TargetPopulate;
		UnityEngine.Object.Destroy(o.gameObject);
	}

	// Where the player's bike is on the road (signed distance from the centre line) and how fast it goes;
	// a rival on the road: how far to the side and ahead of the player.
	static string Ride()
	{
		if (!JabSingleton<Player>.IsAlive) return "";
		PathOrbiter o = JabSingleton<Player>.Instance.Orbit;
		Vector3 p = JabSingleton<Player>.Instance.Position;
		string r = string.Format(CultureInfo.InvariantCulture, ", side {0:0.0;-0.0;0.0}, speed {1:0.0;-0.0;0.0}", Vector3.Dot(p - o.Position, o.NearestRight), o.Speed);
		if (JabSingleton<RivalBike>.IsAlive && JabSingleton<RivalBike>.Instance.gameObject.activeInHierarchy)
		{
			Vector3 d = JabSingleton<RivalBike>.Instance.Position - p;
			r += string.Format(CultureInfo.InvariantCulture, "\nrival: side {0:0.0;-0.0;0.0}, ahead {1:0.0;-0.0;0.0}", Vector3.Dot(d, o.NearestRight), Vector3.Dot(d, o.PathForward));
		}
		// The road pieces laid, in order, the bike's one in brackets; how far the bike is from where the road starts.
		List<string> road = new List<string>();
		foreach (ConnectPath c in o.Connecter.ActivePaths) road.Add(c == o.Path ? "[" + c.name + "]" : c.name);
		r += string.Format(CultureInfo.InvariantCulture, "\nroad: {0}, bike {1:0} from the start", string.Join(" ", road), Mathf.Sqrt(p.x * p.x + p.z * p.z));
		return r;
	}

	// The rider as the player sees him in a ride: the view the game camera eases to, a wheelie, a crash;
	// and what lies on the road (props and ramps) from just behind the bike to 40 ahead: name side/ahead.
	static string Rider()
	{
		if (!JabSingleton<Player>.IsAlive) return "";
		Player pl = JabSingleton<Player>.Instance;
		if (!pl.IsCrashing && JabSingleton<GameManager>.Instance.State != GameManager.GameState.InGame) return "";
		Camera view = JabSingleton<GameCam>.Instance.TargetCamera;
		StringBuilder s = new StringBuilder("view: ").Append(view != null ? view.name : "none").Append(pl.IsCharging ? ", wheelie" : "").AppendLine(pl.IsCrashing ? ", crashed" : "");
		List<string> road = new List<string>();
		int floor = LayerMask.NameToLayer("RunningFloor");
		foreach (GameObject g in Engine.AllGameObjects)
		{
			Vector3 d = g.transform.position - pl.Position;
			float ahead = Vector3.Dot(d, pl.Orbit.PathForward);
			if (g.activeInHierarchy && (g.GetComponent<RoadProp>() != null || (g.layer == floor && g.transform.parent != null)) && ahead > -5 && ahead < 40)
				road.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.0}/{2:0.0}", g.name.Replace("(Clone)", ""), Vector3.Dot(d, pl.Orbit.NearestRight), ahead));
		}
		if (road.Count > 0) s.Append("ahead: ").AppendLine(string.Join(", ", road));
		return s.ToString();
	}

	static string ScreenText()
	{
		StringBuilder s = new StringBuilder();
		GameManager gm = JabSingleton<GameManager>.Instance;
		s.Append("state: ").Append(gm != null ? gm.State.ToString() : "none");
		if (JabSingleton<JabTime>.IsAlive && JabSingleton<JabTime>.Instance.IsPaused) s.Append(" (paused)");
		s.AppendLine();
		int markers = 0;
		foreach (GameObject g in Engine.AllGameObjects)
		{
			if (!Shown(g)) continue;
			if (g.GetComponent<ShotgunTarget>() != null) markers++;
			PlayerBike b = g.GetComponent<PlayerBike>();
			if (b != null) s.Append("bike: ").Append(b.IsSportBike ? "sport" : "cruiser").Append(", rider ").Append(b.BikerBody.sharedMaterial.name)
				.Append(", motorcycle ").Append(b.Motorcycle.sharedMaterial.name).AppendLine(Ride());
			tk2dTextMesh t = g.GetComponent<tk2dTextMesh>();
			if (t != null && t.color.a > 0 && t.text.Length > 0) s.Append("text ").Append(g.name).Append(": ").AppendLine(t.text.Replace("\n", " / "));
			TextMesh tm = g.GetComponent<TextMesh>();
			if (tm != null && !string.IsNullOrEmpty(tm.text)) s.Append("text ").Append(g.name).Append(": ").AppendLine(tm.text);
			UpgradeBar bar = g.GetComponent<UpgradeBar>();
			int lit = 0, bits = 0;
			if (bar != null) foreach (UpgradeBit u in g.GetComponentsInChildren<UpgradeBit>()) { bits++; if (u.Light.activeSelf) lit++; }
			if (bar != null) s.Append("bar ").Append(g.transform.parent.GetComponent<UpgradeRoot>().UpgradeName).AppendLine(": " + lit + " of " + bits + " lit");
			CompletedStamp st = g.GetComponent<CompletedStamp>();
			if (st != null && st.GetComponent<tk2dSprite>().color.a > 0) s.Append("completed: ").AppendLine(st.transform.parent.GetComponent<ObjectiveBit>().Description.text);
		}
		if (markers > 0) s.Append("aim markers: ").Append(markers).AppendLine();
		s.Append(Rider());
		List<Collider> taps = Tappables();
		Dictionary<string, int> count = new Dictionary<string, int>(), seen = new Dictionary<string, int>();
		foreach (Collider c in taps) count[c.name] = count.TryGetValue(c.name, out int n) ? n + 1 : 1;
		List<string> names = new List<string>();
		foreach (Collider c in taps)
		{
			int k = seen[c.name] = seen.TryGetValue(c.name, out int n) ? n + 1 : 1;
			names.Add(count[c.name] > 1 ? c.name + "#" + k : c.name);
		}
		s.Append("tappable: ").AppendLine(string.Join(", ", names));
		return s.ToString();
	}
}
