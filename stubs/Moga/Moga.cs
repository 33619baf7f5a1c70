// Stands in for the Moga gamepad plugin (MogaInput, MogaController.State, MogaAxisCode, AndroidKeyCode).
// No controller is connected until the host calls MogaInput.Connect(); then the buttons and axes read what the host feeds.
using System.Collections.Generic;
using UnityEngine;

public enum AndroidKeyCode { DPAD_UP = 19, DPAD_DOWN = 20, DPAD_LEFT = 21, DPAD_RIGHT = 22, BUTTON_A = 96, BUTTON_B = 97, BUTTON_X = 99, BUTTON_Y = 100, BUTTON_L1 = 102, BUTTON_R1 = 103, BUTTON_L2 = 104, BUTTON_R2 = 105 }
public enum MogaAxisCode { X = 0, Y = 1, Z = 11 }
public class MogaController { public enum State { Disconnected, Connected } }

// The component polls the pad once per frame in its Update, so GetButtonDown is true for one frame after a press.
public class MogaInput : MonoBehaviour {
	static readonly Dictionary<string, AndroidKeyCode> s_buttons = new Dictionary<string, AndroidKeyCode>();
	static readonly Dictionary<string, MogaAxisCode> s_axes = new Dictionary<string, MogaAxisCode>();
	static readonly HashSet<AndroidKeyCode> s_fed = new HashSet<AndroidKeyCode>(), s_held = new HashSet<AndroidKeyCode>(), s_down = new HashSet<AndroidKeyCode>();
	static readonly Dictionary<MogaAxisCode, float> s_axisValues = new Dictionary<MogaAxisCode, float>();
	static bool s_connected;

	// Host side: the device.
	public static void Connect() { s_connected = true; }
	public static void Disconnect() { s_connected = false; s_fed.Clear(); s_axisValues.Clear(); }
	public static void SetButton(AndroidKeyCode code, bool down) { if (down) s_fed.Add(code); else s_fed.Remove(code); }
	public static void SetAxis(MogaAxisCode code, float value) { s_axisValues[code] = value; }

	void Update() {
		s_down.Clear();
		foreach (AndroidKeyCode k in s_fed) if (!s_held.Contains(k)) s_down.Add(k);
		s_held.Clear(); s_held.UnionWith(s_fed);
		if (!s_connected) { s_held.Clear(); s_down.Clear(); }
	}

	// Script side.
	public static void RegisterInputButton(string name, AndroidKeyCode code) { s_buttons[name] = code; }
	public static void RegisterInputAxis(string name, MogaAxisCode code) { s_axes[name] = code; }
	public static MogaController.State GetControllerState() { return s_connected ? MogaController.State.Connected : MogaController.State.Disconnected; }
	public static bool GetButton(string name) { AndroidKeyCode k; return s_connected && s_buttons.TryGetValue(name, out k) && s_held.Contains(k); }
	public static bool GetButtonDown(string name) { AndroidKeyCode k; return s_connected && s_buttons.TryGetValue(name, out k) && s_down.Contains(k); }
	public static float GetAxis(string name) { MogaAxisCode a; float v; return s_connected && s_axes.TryGetValue(name, out a) && s_axisValues.TryGetValue(a, out v) ? v : 0; }
}
