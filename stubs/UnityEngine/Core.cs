// Stands in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutine yields, attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
	internal string u_name = "";
	internal bool IsDestroyed;
	public string name {
		get { return this is Component c && c.u_go is not null ? c.u_go.u_name : u_name; }
		set { if (this is Component c && c.u_go is not null) c.u_go.u_name = value; else u_name = value; }
	}
	public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
	public override int GetHashCode() { return base.GetHashCode(); }
	static bool Dead(Object o) { return o is null || o.IsDestroyed; }
	public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return !Dead(o); }
	public static void Destroy(Object obj, float t = 0f) { Engine.ScheduleDestroy(obj, t); }
	public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
	public static Object Instantiate(Object original) { return Engine.Clone(original, false, Vector3.zero, Quaternion.identity); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, true, position, rotation); }
	internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
}

public class Component : Object {
	internal GameObject u_go;
	public GameObject gameObject { get { return u_go; } }
	[System.Obsolete] public bool active { get { return u_go.active; } set { u_go.active = value; } }
	public Transform transform { get { return u_go.u_tr; } }
	public Renderer renderer { get { return u_go.renderer; } }
	public Collider collider { get { return u_go.collider; } }
	public Rigidbody rigidbody { get { return u_go.rigidbody; } }
	public AudioSource audio { get { return u_go.audio; } }
	public Animation animation { get { return u_go.animation; } }
	public Camera camera { get { return u_go.camera; } }
	public ParticleSystem particleSystem { get { return u_go.particleSystem; } }
	public T GetComponent<T>() where T : Component { return u_go.GetComponent<T>(); }
	public T GetComponentInChildren<T>() where T : Component { return u_go.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>() where T : Component { return u_go.GetComponentsInChildren<T>(); }
}

public class Behaviour : Component {
	internal bool u_enabled = true;
	public bool enabled { get { return u_enabled; } set { if (u_enabled == value) return; u_enabled = value; Engine.EnabledChanged(this); } }
}

public class MonoBehaviour : Behaviour {
	internal bool u_awoken, u_started, u_live;
	public static void print(object message) { Debug.Log(message); }
	public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
}

public sealed class GameObject : Object {
	internal readonly List<Component> u_comps = new List<Component>();
	internal readonly Transform u_tr;
	internal bool u_active = true;
	/// <summary>
	/// layer and tag are plain fields that accept any value here, whereas Unity reports an error
	/// for a layer outside 0 to 31 and throws for a tag that is not defined in the project.
	/// </summary>
	public int layer;
	public string tag = "Untagged";
	public GameObject() : this("New Game Object") {}
	public GameObject(string name) {
		u_name = name; u_tr = new Transform(); u_tr.u_go = this; u_comps.Add(u_tr); Engine.Register(this);
	}
	public Transform transform { get { return u_tr; } }
	public GameObject gameObject { get { return this; } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	public T GetComponent<T>() where T : Component {
		foreach (Component c in u_comps) if (c is T t) return t;
		return null;
	}
	// Unity 4: only components on active objects are found in children searches.
	public T GetComponentInChildren<T>() where T : Component {
		if (!activeInHierarchy) return null;
		T r = GetComponent<T>();
		if (r is not null) return r;
		foreach (Transform ch in u_tr.u_children) if ((r = ch.u_go.GetComponentInChildren<T>()) is not null) return r;
		return null;
	}
	public T[] GetComponentsInChildren<T>() where T : Component {
		List<T> l = new List<T>(); Gather(l); return l.ToArray();
	}
	void Gather<T>(List<T> l) where T : Component {
		if (!activeInHierarchy) return;
		foreach (Component c in u_comps) if (c is T t) l.Add(t);
		foreach (Transform ch in u_tr.u_children) ch.u_go.Gather(l);
	}
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type type) {
		Component c = (Component)Activator.CreateInstance(type, true);
		c.u_go = this; u_comps.Add(c); Engine.InitSerialized(c);
		if (c is MonoBehaviour mb && activeInHierarchy) Engine.Wake(mb);
		return c;
	}
	public bool activeSelf { get { return u_active; } }
	public bool activeInHierarchy { get { return u_active && (u_tr.u_parent is null || u_tr.u_parent.u_go.activeInHierarchy); } }
	public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
	public void SetActive(bool value) { if (u_active != value) Engine.ChangeActive(this, delegate { u_active = value; }); }
	public void SetActiveRecursively(bool state) {
		Engine.ChangeActive(this, delegate { foreach (GameObject g in Engine.Subtree(this)) g.u_active = state; });
	}
}

public class YieldInstruction {}
public sealed class Coroutine : YieldInstruction { internal bool u_done; }
public sealed class WaitForSeconds : YieldInstruction {
	internal float u_seconds;
	public WaitForSeconds(float seconds) { u_seconds = seconds; }
}

public sealed class ExecuteInEditMode : Attribute {}
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute {}
}
