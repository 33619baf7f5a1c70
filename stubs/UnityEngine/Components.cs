// Stands in for Unity's rendering, animation and audio components (Camera, Animation, AudioSource, Renderer, Material, ...): state only,
// except the camera's screen/world projection and the animation clock, which are computed for real.
using System.Collections.Generic;

namespace UnityEngine {

public class Camera : Behaviour {
	public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
	public bool orthographic;
	float m_aspect;
	[System.Obsolete("use fieldOfView")] public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
	public int pixelWidth { get { return Screen.width; } }
	public int pixelHeight { get { return Screen.height; } }
	public float aspect { get { return m_aspect > 0 ? m_aspect : (float)pixelWidth / pixelHeight; } set { m_aspect = value; } }
	/// <summary>
	/// With no enabled camera tagged MainCamera, this stub returns the first enabled camera it
	/// finds, whereas Unity's Camera.main returns null in that case.
	/// </summary>
	public static Camera main { get {
		Camera first = null;
		foreach (Camera c in Engine.Live<Camera>()) if (c.enabled) { if (c.gameObject.tag == "MainCamera") return c; if (first == null) first = c; }
		return first;
	} }
	// Half the view's width and height at view depth z (the camera looks along its transform's +Z; screen origin bottom-left, y up).
	void Half(float z, out float hx, out float hy) { hy = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); hx = hy * aspect; }
	public Vector3 ScreenToWorldPoint(Vector3 p) {
		float hx, hy; Half(p.z, out hx, out hy);
		return transform.position + transform.rotation * new Vector3((p.x / pixelWidth * 2f - 1f) * hx, (p.y / pixelHeight * 2f - 1f) * hy, p.z);
	}
	public Vector3 WorldToScreenPoint(Vector3 w) {
		Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
		float hx, hy; Half(l.z, out hx, out hy);
		return new Vector3((l.x / hx + 1f) * 0.5f * pixelWidth, (l.y / hy + 1f) * 0.5f * pixelHeight, l.z);
	}
	public Ray ScreenPointToRay(Vector3 p) {
		Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
		return new Ray(o, orthographic ? transform.forward : o - transform.position);
	}
}

public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

public class AnimationClip : Object {
	public float length;
	public WrapMode wrapMode;
}

public class AnimationState {
	public string name;
	public AnimationClip clip;
	public bool enabled;
	public float time, speed = 1f, weight;
	public WrapMode wrapMode;
	internal float fadeTarget, fadeRate;
	public float length { get { return clip != null ? clip.length : 0f; } }
}

public class Animation : Behaviour {
	public AnimationClip clip;
	public WrapMode wrapMode;
	List<AnimationState> m_states = new List<AnimationState>();

	// The first clip added becomes the default clip that Play() plays.
	public void AddClip(AnimationClip c, string name) {
		AnimationState s = this[name];
		if (s == null) m_states.Add(s = new AnimationState { name = name });
		s.clip = c; s.wrapMode = c.wrapMode;
		if (clip == null) clip = c;
	}
	public AnimationState this[string name] { get { return m_states.Find(s => s.name == name); } }
	public bool isPlaying { get { return m_states.Exists(s => s.enabled); } }
	public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
	public bool Play() { AnimationState s = m_states.Find(x => x.clip == clip && clip != null); return s != null && Play(s.name); }
	// Plays from where the state is (a stopped state was rewound); stops the others.
	public bool Play(string name) {
		AnimationState s = this[name];
		if (s == null) return false;
		foreach (AnimationState o in m_states) if (o != s) Halt(o);
		s.enabled = true; s.weight = 1f; s.fadeRate = 0f;
		return true;
	}
	// Fades the state in and the others out over fade seconds; a state stops once faded out.
	public void CrossFade(string name, float fade = 0.3f) {
		AnimationState s = this[name];
		if (s == null) return;
		foreach (AnimationState o in m_states) if (o != s && o.enabled) Fade(o, 0f, fade);
		if (!s.enabled) { s.enabled = true; s.weight = 0f; }
		Fade(s, 1f, fade);
	}
	public void Stop() { foreach (AnimationState s in m_states) Halt(s); }
	public void Stop(string name) { AnimationState s = this[name]; if (s != null) Halt(s); }

	static void Halt(AnimationState s) { s.enabled = false; s.time = 0f; s.weight = 0f; s.fadeRate = 0f; }
	static void Fade(AnimationState s, float target, float seconds) {
		if (seconds > 0f) { s.fadeTarget = target; s.fadeRate = 1f / seconds; }
		else if (target > 0f) { s.weight = target; s.fadeRate = 0f; }
		else Halt(s);
	}
	void Advance(float dt) {
		foreach (AnimationState s in m_states) {
			if (!s.enabled) continue;
			s.time += s.speed * dt;
			if (s.fadeRate > 0f) {
				s.weight = Mathf.MoveTowards(s.weight, s.fadeTarget, s.fadeRate * dt);
				if (s.weight == s.fadeTarget) { s.fadeRate = 0f; if (s.fadeTarget == 0f) { Halt(s); continue; } }
			}
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			if ((w == WrapMode.Once || w == WrapMode.Default) && (s.speed < 0f ? s.time <= 0f : s.time >= s.length)) Halt(s);
		}
	}
	[System.Runtime.CompilerServices.ModuleInitializer] internal static void InitStep() { Engine.AnimationStep = AdvanceAll; }
	internal static void AdvanceAll(float dt) { foreach (Animation a in Engine.Live<Animation>()) if (a.enabled) a.Advance(dt); }
}

public class AudioClip : Object {
	public float length;
}

// isPlaying is state only: true after Play until Stop or Pause; PlayOneShot leaves it as it is.
public class AudioSource : Behaviour {
	public AudioClip clip;
	public float pitch = 1f, volume = 1f;
	public bool loop;
	bool m_playing;
	public bool isPlaying { get { return m_playing; } }
	/// <summary>
	/// Playback never ends by itself here: isPlaying stays true past the clip's length even with
	/// loop off, whereas Unity's turns false once a non-looping clip finishes.
	/// </summary>
	public void Play() { m_playing = true; }
	public void Pause() { m_playing = false; }
	public void Stop() { m_playing = false; }
	public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
}

public class Material : Object {
	public Color color = Color.white;
	Dictionary<string, float> m_floats = new Dictionary<string, float>();
	/// <summary>
	/// This stub ignores the shader source, so the material starts white with no float properties,
	/// whereas Unity builds the material's shader from this text.
	/// </summary>
	public Material(string contents) { }
	public Material(Material source) { name = source.name; color = source.color; m_floats = new Dictionary<string, float>(source.m_floats); }
	public void SetFloat(string propertyName, float value) { m_floats[propertyName] = value; }
	public float GetFloat(string propertyName) { float v; m_floats.TryGetValue(propertyName, out v); return v; }
}

public class Renderer : Component {
	public bool enabled = true;
	// The mesh's box in local space (a unit cube unless the host sets it); bounds is its world-space box.
	public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
	Material[] m_materials = new Material[0];
	bool m_instanced;
	public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { sharedMaterials = new Material[] { value }; } }
	public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = (Material[])value.Clone(); m_instanced = false; } }
	// As in Unity, reading material(s) first gives this renderer its own copies.
	public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { sharedMaterial = value; } }
	public Material[] materials {
		get {
			if (!m_instanced) {
				for (int i = 0; i < m_materials.Length; i++) if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
				m_instanced = true;
			}
			return (Material[])m_materials.Clone();
		}
		set { sharedMaterials = value; }
	}
	/// <summary>
	/// Visibility here only means enabled and active, whereas Unity's isVisible is true only while
	/// some camera actually renders this renderer.
	/// </summary>
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	public Bounds bounds { get {
		Vector3 c = localBounds.center, e = localBounds.extents, min = Vector3.zero, max = Vector3.zero;
		for (int i = 0; i < 8; i++) {
			Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
			min = i == 0 ? p : Vector3.Min(min, p); max = i == 0 ? p : Vector3.Max(max, p);
		}
		return new Bounds((min + max) * 0.5f, max - min);
	} }
}
public class MeshRenderer : Renderer {}
public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
public class SkinnedMeshRenderer : Renderer {
	public SkinQuality quality;
}

public class TextMesh : Component {
	public string text = "";
}

public class ParticleSystem : Component {
	public bool enableEmission = true;
}

}
