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
		Engine.Clear();
		Engine.ResetClock();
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
				Frames(Math.Max(1, (int)Math.Round(F(a[2]) / Frame)));
				Input.SetKey(k, false);
				break;
			case "tilt": Input.SetAcceleration(new Vector3(F(a[1]), F(a[2]), F(a[3]))); break;
			case "pad": Pad(a); break;
			case "wait": Wait(a[1]); break;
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
			Frames(Math.Max(1, (int)Math.Round(F(a[2]) / Frame)));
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
		// What stands on the road just ahead (enemies and wreckage): name, side and distance from the player.
		string ahead = "";
		foreach (GameObject g in Engine.AllGameObjects)
		{
			Vector3 d = g.transform.position - p;
			float f = Vector3.Dot(d, o.PathForward);
			if (g.activeInHierarchy && (g.GetComponent<Enemy>() != null || g.GetComponent<RoadWreckage>() != null) && f > -2 && f < 30)
				ahead += string.Format(CultureInfo.InvariantCulture, "{0}{1} {2:0.0} {3:0.0}", ahead.Length > 0 ? ", " : "", g.name.Replace("(Clone)", ""), Vector3.Dot(d, o.NearestRight), f);
		}
		if (ahead.Length > 0) r += "\nahead: " + ahead;
		return r;
	}

	static string ScreenText()
	{
		StringBuilder s = new StringBuilder();
		GameManager gm = JabSingleton<GameManager>.Instance;
		s.Append("state: ").Append(gm != null ? gm.State.ToString() : "none");
		if (JabSingleton<JabTime>.IsAlive && JabSingleton<JabTime>.Instance.IsPaused) s.Append(" (paused)");
		s.AppendLine();
		// The shot the game camera is on (the chase view, or a close-up such as the rival's taunt).
		if (JabSingleton<GameCam>.IsAlive && JabSingleton<GameCam>.Instance.TargetCamera != null) s.Append("view: ").AppendLine(JabSingleton<GameCam>.Instance.TargetCamera.name);
		foreach (GameObject g in Engine.AllGameObjects)
		{
			if (!Shown(g)) continue;
			PlayerBike b = g.GetComponent<PlayerBike>();
			if (b != null) s.Append("bike: ").Append(b.IsSportBike ? "sport" : "cruiser").Append(", rider ").Append(b.BikerBody.sharedMaterial.name)
				.Append(", motorcycle ").Append(b.Motorcycle.sharedMaterial.name).AppendLine(Ride());
			tk2dTextMesh t = g.GetComponent<tk2dTextMesh>();
			if (t != null && t.color.a > 0 && t.text.Length > 0) s.Append("text ").Append(g.name).Append(": ").AppendLine(t.text.Replace("\n", " / "));
			TextMesh tm = g.GetComponent<TextMesh>();
			if (tm != null && !string.IsNullOrEmpty(tm.text)) s.Append("text ").Append(g.name).Append(": ").AppendLine(tm.text);
			if (g.GetComponent<CompletedStamp>() != null && g.GetComponent<tk2dSprite>().color.a > 0) s.AppendLine("stamp: completed");
		}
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
