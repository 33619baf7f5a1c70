// Stands in for the Unity engine's services: Time, Input, PlayerPrefs, Application, Resources, Debug, SystemInfo, Screen, layers, render settings, Gizmos, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {

public static class Time {
	internal static double u_time, u_fixedTime, u_levelStart;
	internal static float u_delta;
	internal static bool u_inFixed;
	public static float time { get { return (float)(u_inFixed ? u_fixedTime : u_time); } }
	public static float deltaTime { get { return u_inFixed ? fixedDeltaTime : u_delta; } }
	public static float fixedDeltaTime { get; set; } = 0.02f;
	public static float timeScale { get; set; } = 1f;
	public static float timeSinceLevelLoad { get { return (float)(u_time - u_levelStart); } }
	public static int frameCount { get; internal set; }
	public static float realtimeSinceStartup { get; internal set; }
	public static float unscaledDeltaTime { get; internal set; }
}

public enum KeyCode { None = 0, Escape = 27, C = 99, RightArrow = 275, LeftArrow = 276 }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public struct Touch {
	public int fingerId;
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
	static bool mouseHeld, mouseDown, mouseUp;
	static Vector3 mousePos, accel;
	static Touch[] touchArr = new Touch[0];
	public static bool GetKey(KeyCode key) { return held.Contains(key); }
	public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	/// <summary>
	/// Only button 0 is tracked, so any other button reads as not pressed, whereas Unity also
	/// reports the right and middle buttons.
	/// </summary>
	public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	public static Vector3 mousePosition { get { return mousePos; } }
	public static Touch[] touches { get { return (Touch[])touchArr.Clone(); } }
	public static Vector3 acceleration { get { return accel; } }

	// Host feeders. Down/Up flags last until the end of the next Engine.Step.
	public static void SetKey(KeyCode key, bool isDown) {
		if (isDown && held.Add(key)) down.Add(key);
		else if (!isDown) held.Remove(key);
	}
	public static void SetMouse(Vector3 screenPos, bool isDown) {
		mousePos = screenPos;
		if (isDown && !mouseHeld) mouseDown = true;
		if (!isDown && mouseHeld) mouseUp = true;
		mouseHeld = isDown;
	}
	// Touches stay until replaced; at the end of each frame Began/Moved become Stationary and Ended/Canceled ones are dropped.
	public static void SetTouches(Touch[] t) { touchArr = t ?? new Touch[0]; }
	public static void SetAcceleration(Vector3 a) { accel = a; }
	internal static void EndFrame() {
		down.Clear(); mouseDown = mouseUp = false;
		List<Touch> l = new List<Touch>();
		foreach (Touch t in touchArr) {
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
			Touch n = t; n.phase = TouchPhase.Stationary; l.Add(n);
		}
		touchArr = l.ToArray();
	}
}

// Kept in a text file at FilePath, one "type<TAB>key<TAB>value" line per key, written on every change; null path = memory only.
public static class PlayerPrefs {
	public static string FilePath;
	static readonly Dictionary<string, object> data = new Dictionary<string, object>();
	public static int GetInt(string key, int defaultValue = 0) { return data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
	public static float GetFloat(string key, float defaultValue = 0f) { return data.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
	public static void SetInt(string key, int value) { data[key] = value; Save(); }
	public static void SetFloat(string key, float value) { data[key] = value; Save(); }
	public static void DeleteKey(string key) { if (data.Remove(key)) Save(); }
	static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
	static string Unesc(string s) {
		StringBuilder b = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			char c = s[i];
			if (c == '\\' && i + 1 < s.Length) { c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
			else b.Append(c);
		}
		return b.ToString();
	}
	public static void Save() {
		if (FilePath == null) return;
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, object> kv in data) {
			string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
			string val = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
			lines.Add(type + "\t" + Esc(kv.Key) + "\t" + Esc(val));
		}
		File.WriteAllLines(FilePath, lines);
	}
	public static void Load() {
		data.Clear();
		if (FilePath == null || !File.Exists(FilePath)) return;
		foreach (string line in File.ReadAllLines(FilePath)) {
			string[] p = line.Split('\t');
			if (p.Length != 3) continue;
			string key = Unesc(p[1]), val = Unesc(p[2]);
			if (p[0] == "i") data[key] = int.Parse(val, CultureInfo.InvariantCulture);
			else if (p[0] == "f") data[key] = float.Parse(val, CultureInfo.InvariantCulture);
			else data[key] = val;
		}
	}
}

public enum RuntimePlatform { Android = 11 }

public static class Application {
	/// <summary>
	/// isEditor is always false and platform is always Android, whatever the host runs on, whereas
	/// Unity reports where the player really runs.
	/// </summary>
	public static bool isEditor { get { return false; } }
	public static bool isPlaying { get { return true; } }
	public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	public static int targetFrameRate { get; set; } = -1;
	/// <summary>
	/// Quit only sets Engine.QuitRequested, whereas Unity's Quit shuts the player down.
	/// </summary>
	public static void Quit() { Engine.QuitRequested = true; }
	/// <summary>
	/// OpenURL only logs the address, whereas Unity opens it in the system browser.
	/// </summary>
	public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
	// Like Unity, the level is loaded at the end of the current frame (Engine.LoadLevel, set by the host).
	public static void LoadLevel(string name) { Engine.pendingLevel = name; }
}

public static class Resources {
	static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
	public static void Register(string path, Object o) { registry[path] = o; }
	/// <summary>
	/// Load only finds objects that were passed to Register under the exact same path, whereas
	/// Unity loads assets from the project's Resources folders.
	/// </summary>
	public static Object Load(string path) { return registry.TryGetValue(path, out Object o) ? o : null; }
}

public static class Debug {
	public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
}

public static class SystemInfo {
	public static string deviceUniqueIdentifier {
		get {
			string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
			return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
		}
	}
	public static int systemMemorySize {
		get {
			if (File.Exists("/proc/meminfo"))
				foreach (string l in File.ReadLines("/proc/meminfo"))
					if (l.StartsWith("MemTotal:")) return (int)(long.Parse(l.Substring(9).Trim().Split(' ')[0]) / 1024);
			return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
		}
	}
}

public static class Screen {
	/// <summary>
	/// The size stays at 1280 by 720 unless the host sets it, whereas Unity's width and height are
	/// read-only and give the real screen size.
	/// </summary>
	public static int width { get; set; } = 1280;
	public static int height { get; set; } = 720;
	public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
}
public static class SleepTimeout {
	public const int NeverSleep = -1;
	public const int SystemSetting = -2;
}

public struct LayerMask {
	static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
	// Each new name gets the next free user layer (8..31), so the number is stable for the run.
	public static int NameToLayer(string layerName) {
		if (string.IsNullOrEmpty(layerName)) return -1;
		int free = -1;
		for (int i = 0; i < 32; i++) { if (names[i] == layerName) return i; if (free < 0 && i >= 8 && names[i] == null) free = i; }
		if (free >= 0) names[free] = layerName;
		return free;
	}
}

public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
public static class RenderSettings {
	public static bool fog;
	public static FogMode fogMode = FogMode.ExponentialSquared;
	public static Color fogColor, ambientLight;
	public static float fogDensity, fogStartDistance, fogEndDistance;
	public static Material skybox;
}

public static class Gizmos {
	public static Color color;
	public static void DrawCube(Vector3 center, Vector3 size) {}
	public static void DrawRay(Vector3 from, Vector3 direction) {}
}

// No network here: every request is finished at once, failed, with empty text. Nothing is ever sent.
public class WWW {
	public WWW(string url) {}
	public bool isDone { get { return true; } }
	public string error { get { return "Could not resolve host: no network in this build"; } }
	public string text { get { return ""; } }
}
}
