// Stands in for the Unity engine's runtime: the frame loop, message dispatch, activation, coroutines, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

public static class Engine {
	public static Action<string> Log = Console.WriteLine;
	public static Action<string> LoadLevel;
	public static bool QuitRequested;
	// Set by the physics and animation stand-ins (module initializers).
	internal static Action<float> PhysicsStep = delegate { }, AnimationStep = delegate { };
	internal static string pendingLevel;

	static readonly List<GameObject> objects = new List<GameObject>();
	static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
	static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
	static double fixedAcc;

	public static IEnumerable<GameObject> AllGameObjects {
		get { foreach (GameObject g in objects.ToArray()) if (!g.IsDestroyed) yield return g; }
	}
	internal static void Register(GameObject g) { objects.Add(g); }

	public static void Step(float dt) {
		Time.frameCount++;
		// Real time here is the sum of the dt values the host passes in, not the wall clock that
		// Unity's realtimeSinceStartup reads.
		Time.realtimeSinceStartup += dt;
		Time.unscaledDeltaTime = dt;
		float sdt = Math.Min(dt, 1f / 3f) * Time.timeScale;
		fixedAcc += sdt;
		while (Time.fixedDeltaTime > 0 && fixedAcc >= Time.fixedDeltaTime - 1e-6) {
			fixedAcc -= Time.fixedDeltaTime;
			Time.u_fixedTime += Time.fixedDeltaTime;
			Time.u_inFixed = true;
			RunStarts(); Broadcast("FixedUpdate"); PhysicsStep(Time.fixedDeltaTime);
			Time.u_inFixed = false;
		}
		Time.u_delta = sdt; Time.u_time += sdt;
		RunStarts(); Broadcast("Update"); StepRoutines(); AnimationStep(sdt); Broadcast("LateUpdate");
		ProcessDestroys();
		Input.EndFrame();
		if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; if (LoadLevel != null) LoadLevel(l); }
	}

	// A fresh process (the host's Runner): as Clear, and the clocks and the fixed-step phase start again at zero, at time scale 1.
	public static void Reset() { Clear(); Time.u_time = Time.u_fixedTime = Time.u_levelStart = 0; Time.frameCount = 0; Time.realtimeSinceStartup = 0; Time.timeScale = 1; }
	public static void Clear() {
		foreach (GameObject g in objects.ToArray()) if (!g.IsDestroyed && g.u_tr.u_parent is null) DestroyNow(g);
		objects.Clear(); routines.Clear(); pendingDestroy.Clear(); pendingStart.Clear(); pendingLevel = null; fixedAcc = 0;
		Time.u_levelStart = Time.u_time;
	}

	internal static IEnumerable<T> Live<T>() where T : Component {
		for (int i = 0; i < objects.Count; i++) {
			GameObject g = objects[i];
			if (g.IsDestroyed || !g.activeInHierarchy) continue;
			for (int j = 0; j < g.u_comps.Count; j++) if (g.u_comps[j] is T t && !t.IsDestroyed) yield return t;
		}
	}

	// ---- messages
	sealed class Msg { public MethodInfo m; public bool arg; }
	static readonly Dictionary<(Type, string), Msg> msgs = new Dictionary<(Type, string), Msg>();
	static Msg FindMsg(Type type, string name) {
		for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) return new Msg { m = m, arg = m.GetParameters().Length == 1 };
		return null;
	}
	internal static void Call(MonoBehaviour mb, string name, object arg = null) {
		(Type, string) key = (mb.GetType(), name);
		if (!msgs.TryGetValue(key, out Msg msg)) msgs[key] = msg = FindMsg(key.Item1, name);
		if (msg == null) return;
		try {
			if (msg.m.Invoke(mb, msg.arg ? new object[] { arg } : null) is IEnumerator e) StartRoutine(mb, e);
		} catch (TargetInvocationException ex) { Log(ex.InnerException.ToString()); }
	}
	internal static void SendMessage(GameObject go, string method, object arg, bool evenIfDisabled) {
		if (go is null || go.IsDestroyed || !go.activeInHierarchy) return;
		foreach (Component c in go.u_comps.ToArray())
			if (c is MonoBehaviour mb && !mb.IsDestroyed && (evenIfDisabled || mb.u_enabled)) Call(mb, method, arg);
	}
	static void Broadcast(string name) {
		foreach (GameObject g in objects.ToArray()) {
			if (g.IsDestroyed || !g.activeInHierarchy) continue;
			for (int i = 0; i < g.u_comps.Count; i++)
				if (g.u_comps[i] is MonoBehaviour mb && !mb.IsDestroyed && mb.u_enabled && mb.u_started && g.activeInHierarchy) Call(mb, name);
		}
	}
	static void RunStarts() {
		if (pendingStart.Count == 0) return;
		MonoBehaviour[] list = pendingStart.ToArray();
		pendingStart.Clear();
		foreach (MonoBehaviour mb in list) {
			if (mb.IsDestroyed || mb.u_started) continue;
			if (!mb.u_enabled || !mb.u_go.activeInHierarchy) { pendingStart.Add(mb); continue; }
			mb.u_started = true;
			Call(mb, "Start");
		}
	}

	// ---- activation
	internal static List<GameObject> Subtree(GameObject g) { List<GameObject> l = new List<GameObject>(); Collect(g, l); return l; }
	static void Collect(GameObject g, List<GameObject> l) { l.Add(g); foreach (Transform c in g.u_tr.u_children) Collect(c.u_go, l); }

	internal static void Wake(MonoBehaviour mb) {
		if (mb.IsDestroyed) return;
		if (!mb.u_awoken) { mb.u_awoken = true; pendingStart.Add(mb); Call(mb, "Awake"); }
		if (mb.u_enabled && !mb.u_live && !mb.IsDestroyed && mb.u_go.activeInHierarchy) { mb.u_live = true; Call(mb, "OnEnable"); }
	}
	static void Disable(MonoBehaviour mb) { if (mb.u_live) { mb.u_live = false; Call(mb, "OnDisable"); } }

	// Runs change() and then Awake/OnEnable or OnDisable on the objects under root whose activeInHierarchy changed.
	internal static void ChangeActive(GameObject root, Action change) {
		List<GameObject> sub = Subtree(root);
		bool[] was = new bool[sub.Count];
		for (int i = 0; i < sub.Count; i++) was[i] = sub[i].activeInHierarchy;
		change();
		for (int i = 0; i < sub.Count; i++) {
			GameObject g = sub[i];
			if (g.IsDestroyed || was[i] == g.activeInHierarchy) continue;
			if (!was[i]) { foreach (Component c in g.u_comps.ToArray()) if (c is MonoBehaviour mb && g.activeInHierarchy) Wake(mb); }
			else {
				foreach (Component c in g.u_comps.ToArray()) if (c is MonoBehaviour mb) Disable(mb);
				foreach (Routine r in routines) if (ReferenceEquals(r.owner.u_go, g)) r.Stop();
			}
		}
	}
	internal static void EnabledChanged(Behaviour b) {
		if (!(b is MonoBehaviour mb) || !mb.u_awoken || mb.IsDestroyed) return;
		if (mb.u_enabled) Wake(mb); else Disable(mb);
	}

	// ---- destroy
	internal static void ScheduleDestroy(Object o, float t) {
		if (o is null || o.IsDestroyed) return;
		pendingDestroy.Add(new KeyValuePair<Object, double>(o, Time.u_time + t));
	}
	static void ProcessDestroys() {
		for (int i = 0; i < pendingDestroy.Count;) {
			KeyValuePair<Object, double> p = pendingDestroy[i];
			if (p.Value <= Time.u_time + 1e-9) { pendingDestroy.RemoveAt(i); DestroyNow(p.Key); } else i++;
		}
		objects.RemoveAll(g => g.IsDestroyed);
	}
	internal static void DestroyNow(Object o) {
		if (o.IsDestroyed) return;
		if (o is GameObject g) {
			List<GameObject> sub = Subtree(g);
			foreach (GameObject x in sub) foreach (Component c in x.u_comps.ToArray()) if (c is MonoBehaviour mb) Disable(mb);
			foreach (GameObject x in sub) foreach (Component c in x.u_comps.ToArray()) if (c is MonoBehaviour mb && mb.u_awoken && !mb.IsDestroyed) Call(mb, "OnDestroy");
			foreach (GameObject x in sub) { x.IsDestroyed = true; foreach (Component c in x.u_comps) c.IsDestroyed = true; }
			if (g.u_tr.u_parent is not null) g.u_tr.u_parent.u_children.Remove(g.u_tr);
		} else if (o is Component c) {
			// Destroying a Transform is ignored silently here, whereas Unity also refuses but logs
			// an error saying to destroy the game object instead.
			if (c is Transform) return;
			if (c is MonoBehaviour mb) { Disable(mb); if (mb.u_awoken) Call(mb, "OnDestroy"); }
			c.IsDestroyed = true; c.u_go.u_comps.Remove(c);
		} else o.IsDestroyed = true;
	}

	// ---- coroutines
	sealed class Routine {
		public MonoBehaviour owner; public IEnumerator e; public Coroutine handle = new Coroutine();
		public Coroutine wait; public double until; public int frame; public bool dead;
		public void Stop() { dead = true; handle.u_done = true; }
	}
	static readonly List<Routine> routines = new List<Routine>();
	internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e) {
		if (e == null) return null;
		if (!mb.u_go.activeInHierarchy) { Log("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); return null; }
		Routine r = new Routine { owner = mb, e = e };
		routines.Add(r);
		Advance(r);
		return r.handle;
	}
	static void Advance(Routine r) {
		r.frame = Time.frameCount;
		bool more;
		try { more = r.e.MoveNext(); } catch (Exception ex) { Log(ex.ToString()); more = false; }
		if (!more || r.dead) { r.Stop(); return; }
		object y = r.e.Current;
		r.wait = y as Coroutine;
		r.until = y is WaitForSeconds w ? Time.u_time + w.u_seconds : 0;
	}
	static void StepRoutines() {
		foreach (Routine r in routines.ToArray()) {
			if (r.dead || r.owner.IsDestroyed || r.frame == Time.frameCount) continue;
			if ((r.wait != null && !r.wait.u_done) || Time.u_time < r.until) continue;
			Advance(r);
		}
		routines.RemoveAll(r => r.dead || r.owner.IsDestroyed);
	}

	// ---- serialization (Instantiate copies, AddComponent defaults)
	static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
	static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly; }
	static bool IsFramework(Type t) { return t.Assembly == typeof(object).Assembly || t.Assembly.GetName().Name.StartsWith("System"); }
	static bool SerType(Type t, bool top) {
		if (t.IsArray) return top && t.GetArrayRank() == 1 && SerType(t.GetElementType(), false);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return top && SerType(t.GetGenericArguments()[0], false);
		if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && IsStub(t))) return true;
		return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !IsFramework(t) && !t.IsAbstract && !t.IsGenericType;
	}
	static bool Serialized(FieldInfo f) {
		return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerType(f.FieldType, true);
	}
	// The fields Instantiate copies: every instance field of the engine stand-ins, the serialized fields of game scripts.
	static FieldInfo[] CopiedFields(Type type) {
		if (fieldCache.TryGetValue(type, out FieldInfo[] r)) return r;
		List<FieldInfo> l = new List<FieldInfo>();
		for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (IsStub(t) || Serialized(f)) l.Add(f);
		return fieldCache[type] = l.ToArray();
	}
	static object Empty(Type t) {
		if (t == typeof(string)) return "";
		if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
		return null;
	}
	// Unity's serializer never leaves a scene object's serialized string, array or list null.
	internal static void InitSerialized(Component c) {
		foreach (FieldInfo f in CopiedFields(c.GetType()))
			if (!IsStub(f.DeclaringType) && f.GetValue(c) == null) f.SetValue(c, Empty(f.FieldType));
	}
	static object CopyValue(object v, bool all, Dictionary<object, object> map) {
		if (v == null) return null;
		if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
		Type t = v.GetType();
		if (t.IsValueType || v is string || v is Delegate || v is MemberInfo) return v;
		if (map.TryGetValue(v, out object done)) return done;
		if (v is Array a) {
			if (a.Rank != 1) return a.Clone();
			Array n = (Array)a.Clone(); map[v] = n;
			Type et = t.GetElementType();
			if (!et.IsValueType && et != typeof(string)) for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), all, map), i);
			return n;
		}
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
			IList n = (IList)Activator.CreateInstance(t); map[v] = n;
			foreach (object e in (IList)v) n.Add(CopyValue(e, all, map));
			return n;
		}
		if (v is IDictionary d && t.IsGenericType) {
			IDictionary n = (IDictionary)Activator.CreateInstance(t); map[v] = n;
			foreach (DictionaryEntry e in d) n[CopyValue(e.Key, all, map)] = CopyValue(e.Value, all, map);
			return n;
		}
		if (IsFramework(t) || (!all && !SerType(t, false))) return v;
		object c = all ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
		map[v] = c;
		for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
			foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (all || Serialized(f)) f.SetValue(c, CopyValue(f.GetValue(v), all, map));
		return c;
	}

	static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map) {
		GameObject g = new GameObject(src.u_name) { layer = src.layer, tag = src.tag };
		g.u_active = src.u_active;
		map[src] = g; map[src.u_tr] = g.u_tr;
		g.u_tr.u_lp = src.u_tr.u_lp; g.u_tr.u_lr = src.u_tr.u_lr; g.u_tr.u_ls = src.u_tr.u_ls;
		if (parent is not null) { g.u_tr.u_parent = parent.u_tr; parent.u_tr.u_children.Add(g.u_tr); }
		foreach (Component c in src.u_comps) {
			if (c is Transform || c.IsDestroyed) continue;
			Component n = (Component)Activator.CreateInstance(c.GetType(), true);
			n.u_go = g; g.u_comps.Add(n); map[c] = n;
			if (c is Behaviour b) ((Behaviour)n).u_enabled = b.u_enabled;
		}
		foreach (Transform ch in src.u_tr.u_children) CloneTree(ch.u_go, g, map);
		return g;
	}
	internal static Object Clone(Object orig, bool pose, Vector3 pos, Quaternion rot) {
		if (orig is null || orig.IsDestroyed) throw new ArgumentException("The Object you want to instantiate is null.");
		GameObject src = orig as GameObject ?? (orig as Component)?.u_go;
		if (src is null) { Object s = orig.ShallowCopy(); s.u_name = orig.u_name + "(Clone)"; return s; }
		Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		GameObject copy = CloneTree(src, null, map);
		copy.u_name = src.u_name + "(Clone)";
		foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map)) {
			if (!(kv.Key is Component c) || c is Transform) continue;
			foreach (FieldInfo f in CopiedFields(c.GetType())) {
				bool stub = IsStub(f.DeclaringType);
				object v = CopyValue(f.GetValue(c), stub, map);
				f.SetValue(kv.Value, v == null && !stub ? Empty(f.FieldType) : v);
			}
		}
		if (pose) { copy.u_tr.u_lp = pos; copy.u_tr.u_lr = rot; }
		foreach (GameObject g in Subtree(copy))
			foreach (Component c in g.u_comps.ToArray()) if (c is MonoBehaviour mb && g.activeInHierarchy) Wake(mb);
		return (Object)map[orig];
	}
}
}
