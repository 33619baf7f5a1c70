// The host's scene-making helpers: plain objects, components and placeholder art, no game rules.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

static partial class Scene
{
	// Templates for Instantiate live under this holder, which stays inactive, so none of them runs.
	static Transform prefabs;
	static readonly List<GameObject> roots = new List<GameObject>();
	static int GUI;

	// A top-level object, inactive until Build has wired everything; Awake then runs as at a scene load.
	static GameObject Root(string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.transform.position = new Vector3(x, y, z);
		roots.Add(g);
		return g;
	}

	static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localRotation = Quaternion.identity;
		g.transform.localScale = Vector3.one;
		g.layer = parent.gameObject.layer;
		return g;
	}

	static GameObject Prefab(string name, float x = 0, float y = 0, float z = 0) { return Go(name, prefabs, x, y, z); }

	static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger = false)
	{
		BoxCollider b = Add<BoxCollider>(g);
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}

	static Rigidbody Body(GameObject g, bool kinematic)
	{
		Rigidbody r = Add<Rigidbody>(g);
		r.isKinematic = kinematic;
		return r;
	}

	// A placeholder mesh: a renderer with a material named after its object and a box of the given size.
	static T Rend<T>(GameObject g, float sx, float sy, float sz) where T : Renderer
	{
		T r = Add<T>(g);
		r.material = Mat(g.name);
		r.localBounds = new Bounds(Vector3.zero, new Vector3(sx, sy, sz));
		return r;
	}
	static MeshRenderer Rend(GameObject g, float sx = 1, float sy = 1, float sz = 0.1f) { return Rend<MeshRenderer>(g, sx, sy, sz); }

	static tk2dSprite Sprite(GameObject g, float sx, float sy, params string[] names)
	{
		Rend(g, sx, sy, 0.1f);
		tk2dSprite s = Add<tk2dSprite>(g);
		s.spriteNames = names.Length > 0 ? names : new[] { g.name };
		return s;
	}

	static tk2dTextMesh Label(GameObject g, string text)
	{
		tk2dTextMesh t = Add<tk2dTextMesh>(g);
		t.text = text;
		return t;
	}

	static tk2dTextMesh Text(string name, Transform p, float x, float y, string text, float z = 10)
	{
		GameObject g = Go(name, p, x, y, z);
		Rend(g, 0.3f * Mathf.Max(1, text.Length), 0.5f, 0.1f);
		return Label(g, text);
	}

	// A tappable sprite on the GUI layer, seen through cam (UI sits 10 in front of its camera).
	static T Btn<T>(string name, Transform p, float x, float y, Camera cam, float w = 2, float h = 1) where T : JabUIObj
	{
		GameObject g = Go(name, p, x, y, 10);
		g.layer = GUI;
		Sprite(g, w, h);
		Box(g, w, h, 0.2f);
		T b = Add<T>(g);
		b.ObjectCamera = cam;
		return b;
	}
	static JabUiButton Btn(string name, Transform p, float x, float y, Camera cam, float w = 2, float h = 1) { return Btn<JabUiButton>(name, p, x, y, cam, w, h); }

	static Camera Cam(GameObject g, bool ortho, bool on = true)
	{
		Camera c = Add<Camera>(g);
		c.orthographic = ortho;
		c.orthographicSize = 5;
		c.fieldOfView = 60;
		c.nearClipPlane = 0.3f;
		c.farClipPlane = 1000;
		c.enabled = on;
		return c;
	}

	// A disabled camera that only holds a pose for GameCam to ease to.
	static Camera Pose(string name, Transform p, float x, float y, float z, float pitch, float yaw, float fov = 60)
	{
		GameObject g = Go(name, p, x, y, z);
		g.transform.localRotation = Quaternion.Euler(pitch, yaw, 0);
		Camera c = Cam(g, false, false);
		c.fieldOfView = fov;
		return c;
	}

	static AudioSource Audio(GameObject g, AudioClip clip = null)
	{
		AudioSource a = Add<AudioSource>(g);
		a.clip = clip;
		return a;
	}

	static AudioClip Clip(string name, float length = 1) { return new AudioClip { name = name, length = length }; }

	static AudioClip[] Clips(string name, int n)
	{
		AudioClip[] r = new AudioClip[n];
		for (int i = 0; i < n; i++) r[i] = Clip(name + (i + 1));
		return r;
	}

	static Material Mat(string name) { return new Material("") { name = name }; }

	static Material[] Mats(string name, int n)
	{
		Material[] r = new Material[n];
		for (int i = 0; i < n; i++) r[i] = Mat(name + (i + 1));
		return r;
	}

	// Clips as "name[:seconds][*|~|!]": * loops, ~ ping-pongs, ! clamps forever; plain clips play once.
	static Animation Anim(GameObject g, params string[] specs)
	{
		Animation a = Add<Animation>(g);
		foreach (string spec in specs)
		{
			string s = spec;
			WrapMode mode = WrapMode.Once;
			char last = s[s.Length - 1];
			if (last == '*' || last == '~' || last == '!')
			{
				mode = last == '*' ? WrapMode.Loop : last == '~' ? WrapMode.PingPong : WrapMode.ClampForever;
				s = s.Substring(0, s.Length - 1);
			}
			float len = 1;
			int colon = s.IndexOf(':');
			if (colon >= 0)
			{
				len = float.Parse(s.Substring(colon + 1), CultureInfo.InvariantCulture);
				s = s.Substring(0, colon);
			}
			a.AddClip(new AnimationClip { name = s, length = len, wrapMode = mode }, s);
		}
		return a;
	}

	static void SetActive(IEnumerable<GameObject> gs, bool on) { foreach (GameObject g in gs) g.SetActive(on); }
}
