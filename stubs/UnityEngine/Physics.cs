// Stands in for Unity's physics (Unity 4): Physics.Raycast, the layer collision matrix, colliders (box, sphere, capsule, CharacterController), Rigidbody,
// FixedJoint, and the trigger/collision messages of each fixed step. Plain: no rigid-body contact solving beyond stopping
// free bodies on solid colliders that are not free bodies themselves.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

public struct RaycastHit {
	internal Vector3 m_point, m_normal; internal float m_distance; internal Collider m_collider;
	public Vector3 point { get { return m_point; } }
	public Vector3 normal { get { return m_normal; } }
	public float distance { get { return m_distance; } }
	public Collider collider { get { return m_collider; } }
	/// <summary>
	/// This always gives the collider's own transform, unlike Unity, which gives the transform of
	/// the attached Rigidbody when there is one.
	/// </summary>
	public Transform transform { get { return m_collider != null ? m_collider.transform : null; } }
	public Rigidbody rigidbody { get { return m_collider != null ? m_collider.attachedRigidbody : null; } }
}

public class Collision {
	public Collider collider { get; internal set; }
	public Rigidbody rigidbody { get; internal set; }
	public GameObject gameObject { get; internal set; }
	public Vector3 relativeVelocity { get; internal set; }
	public Vector3 impactForceSum { get; internal set; }
}

public class ControllerColliderHit {
	public Collider collider { get; internal set; }
	public Vector3 point { get; internal set; }
	public Vector3 normal { get; internal set; }
}

// A collider's shape in world space: an oriented box, or a capsule (a segment A..B with radius R; a sphere when A == B).
internal struct PhysShape {
	public bool Box; public Vector3 C, X, Y, Z, H, A, B, Min, Max; public float R;
	public static PhysShape MakeBox(Vector3 c, Quaternion q, Vector3 h) {
		PhysShape s = new PhysShape { Box = true, C = c, X = q * Vector3.right, Y = q * Vector3.up, Z = q * Vector3.forward, H = h };
		Vector3 e = new Vector3(Ab(s.X.x) * h.x + Ab(s.Y.x) * h.y + Ab(s.Z.x) * h.z, Ab(s.X.y) * h.x + Ab(s.Y.y) * h.y + Ab(s.Z.y) * h.z,
			Ab(s.X.z) * h.x + Ab(s.Y.z) * h.y + Ab(s.Z.z) * h.z);
		s.Min = c - e; s.Max = c + e; return s;
	}
	public static PhysShape MakeCapsule(Vector3 a, Vector3 b, float r) {
		Vector3 e = new Vector3(r, r, r);
		return new PhysShape { A = a, B = b, R = r, C = (a + b) * 0.5f, Min = Vector3.Min(a, b) - e, Max = Vector3.Max(a, b) + e };
	}
	static float Ab(float f) { return Math.Abs(f); }
	public bool Near(in PhysShape o, float m) {
		return Min.x <= o.Max.x + m && Max.x >= o.Min.x - m && Min.y <= o.Max.y + m && Max.y >= o.Min.y - m && Min.z <= o.Max.z + m && Max.z >= o.Min.z - m;
	}
	public PhysShape Moved(Vector3 d) { PhysShape s = this; s.C += d; s.A += d; s.B += d; s.Min += d; s.Max += d; return s; }
	static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p) {
		Vector3 ab = b - a; float l = Vector3.Dot(ab, ab);
		return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
	}
	// Signed distance from p to the surface, and the outward direction there.
	public float Sd(Vector3 p, out Vector3 n) {
		if (!Box) {
			Vector3 c = ClosestOnSegment(A, B, p), d = p - c; float m = d.magnitude;
			n = m > 1e-7f ? d / m : Vector3.up; return m - R;
		}
		Vector3 v = p - C, l = new Vector3(Vector3.Dot(v, X), Vector3.Dot(v, Y), Vector3.Dot(v, Z));
		Vector3 q = new Vector3(Ab(l.x) - H.x, Ab(l.y) - H.y, Ab(l.z) - H.z);
		if (q.x > 0 || q.y > 0 || q.z > 0) {
			Vector3 o = new Vector3(Math.Max(q.x, 0) * Math.Sign(l.x), Math.Max(q.y, 0) * Math.Sign(l.y), Math.Max(q.z, 0) * Math.Sign(l.z));
			float m = o.magnitude; n = (X * o.x + Y * o.y + Z * o.z) / m; return m;
		}
		int k = q.x >= q.y && q.x >= q.z ? 0 : q.y >= q.z ? 1 : 2;
		Vector3 ax = k == 0 ? X : k == 1 ? Y : Z;
		n = l[k] < 0 ? -ax : ax; return q[k];
	}
	// How deep this shape sits in o (negative: apart), and the direction that pushes this shape out of o.
	public float Penetration(in PhysShape o, out Vector3 n) {
		if (!Box) {
			float lo = 0, hi = 1; Vector3 nn;
			if ((B - A).sqrMagnitude > 1e-10f)
				for (int i = 0; i < 24; i++) {
					float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
					if (o.Sd(A + (B - A) * m1, out nn) < o.Sd(A + (B - A) * m2, out nn)) hi = m2; else lo = m1;
				}
			return R - o.Sd(A + (B - A) * ((lo + hi) * 0.5f), out n);
		}
		if (!o.Box) { float d = o.Penetration(this, out n); n = -n; return d; }
		Vector3[] ax = { X, Y, Z, o.X, o.Y, o.Z };
		Vector3 dc = o.C - C; float best = float.MaxValue; n = Vector3.up;
		for (int i = 0; i < 15; i++) {
			Vector3 L = i < 6 ? ax[i] : Vector3.Cross(ax[(i - 6) / 3], ax[3 + (i - 6) % 3]);
			if (L.sqrMagnitude < 1e-8f) continue;
			L = L.normalized; float s = Vector3.Dot(dc, L);
			float ov = Proj(L) + o.Proj(L) - Ab(s);
			if (ov < best) { best = ov; n = s > 0 ? -L : L; }
		}
		return best;
	}
	float Proj(Vector3 L) { return Ab(Vector3.Dot(X, L)) * H.x + Ab(Vector3.Dot(Y, L)) * H.y + Ab(Vector3.Dot(Z, L)) * H.z; }
	// Ray test; a ray starting inside misses, as in Unity.
	public bool Ray(Vector3 o, Vector3 d, float max, out float t, out Vector3 n) {
		t = 0; n = Vector3.up;
		if (Box) {
			Vector3 v = o - C; float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int k = 0; k < 3; k++) {
				Vector3 ax = k == 0 ? X : k == 1 ? Y : Z;
				float ol = Vector3.Dot(v, ax), dl = Vector3.Dot(d, ax);
				if (Ab(dl) < 1e-9f) { if (Ab(ol) > H[k]) return false; continue; }
				float t1 = (-H[k] - ol) / dl, t2 = (H[k] - ol) / dl;
				if (Math.Min(t1, t2) > tmin) { tmin = Math.Min(t1, t2); n = dl > 0 ? -ax : ax; }
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			t = tmin; return tmin <= tmax && tmin >= 0 && tmin <= max;
		}
		if (Sd(o, out n) <= 0) return false;
		for (int i = 0; i < 200 && t <= max; i++) {
			float s = Sd(o + d * t, out n);
			if (s < 1e-5f) return true;
			t += s;
		}
		return false;
	}
}

public class Collider : Component {
	public bool enabled { get; set; } = true;
	public bool isTrigger;
	public Rigidbody attachedRigidbody {
		get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
	}
	public Bounds bounds {
		get { if (!Active) return new Bounds(Vector3.zero, Vector3.zero); PhysShape s = World(); return new Bounds((s.Min + s.Max) * 0.5f, s.Max - s.Min); }
	}
	public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
		hitInfo = new RaycastHit();
		return Active && Physics.Cast(this, World(), ray.origin, ray.direction, distance, ref hitInfo);
	}
	internal bool Active { get { return this != null && enabled && gameObject.activeInHierarchy; } }
	internal static bool Under(Transform t, Transform root) { for (; t != null; t = t.parent) if (t == root) return true; return false; }
	internal static Vector3 Scale(Transform t) {
		Vector3 s = Vector3.one;
		for (; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
		return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
	}
	internal virtual PhysShape World() { return PhysShape.MakeBox(transform.position, transform.rotation, Scale(transform) * 0.5f); }
	internal static PhysShape Capsule(Transform t, Vector3 center, float radius, float height, int dir, Quaternion rot) {
		Vector3 s = Scale(t), c = t.TransformPoint(center), ax = rot * (dir == 0 ? Vector3.right : dir == 1 ? Vector3.up : Vector3.forward);
		float r = radius * Math.Max(s[(dir + 1) % 3], s[(dir + 2) % 3]), h = Math.Max(height * s[dir] * 0.5f - r, 0);
		return PhysShape.MakeCapsule(c - ax * h, c + ax * h, r);
	}
}

public class BoxCollider : Collider {
	public Vector3 center, size = Vector3.one;
	internal override PhysShape World() { return PhysShape.MakeBox(transform.TransformPoint(center), transform.rotation, Vector3.Scale(size, Scale(transform)) * 0.5f); }
}

public class SphereCollider : Collider {
	public Vector3 center; public float radius = 0.5f;
	internal override PhysShape World() {
		Vector3 s = Scale(transform), c = transform.TransformPoint(center);
		return PhysShape.MakeCapsule(c, c, radius * Math.Max(s.x, Math.Max(s.y, s.z)));
	}
}

public class CapsuleCollider : Collider {
	public Vector3 center; public float radius = 0.5f, height = 2; public int direction = 1;
	internal override PhysShape World() { return Capsule(transform, center, radius, height, direction, transform.rotation); }
}

public class CharacterController : Collider {
	public Vector3 center; public float radius = 0.5f, height = 2;
	public Vector3 velocity { get; private set; }
	public bool isGrounded { get; private set; }
	internal override PhysShape World() { return Capsule(transform, center, radius, height, 1, Quaternion.identity); }
	// Moves in short steps, pushing out of solid colliders and sliding along them.
	public CollisionFlags Move(Vector3 motion) {
		CollisionFlags flags = CollisionFlags.None;
		if (!Active) return flags;
		Vector3 start = transform.position, pos = start;
		PhysShape me = World(), end = me.Moved(motion);
		Vector3 oa = me.A - start, ob = me.B - start;
		end.Min = Vector3.Min(end.Min, me.Min); end.Max = Vector3.Max(end.Max, me.Max);
		List<Collider> cols = new List<Collider>(); List<PhysShape> shapes = new List<PhysShape>();
		foreach (Collider c in Engine.Live<Collider>()) {
			if (c == this || !c.enabled || c.isTrigger || Under(c.transform, transform) || Physics.Ignored(this, c)) continue;
			PhysShape s = c.World();
			if (s.Near(end, 0.1f)) { cols.Add(c); shapes.Add(s); }
		}
		int n = Mathf.Clamp((int)Math.Ceiling(motion.magnitude / Math.Max(me.R * 0.5f, 0.01f)), 1, 1000);
		Vector3 step = motion / n;
		List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
		for (int i = 0; i < n; i++) {
			pos += step;
			for (int k = 0; k < 4; k++) {
				bool pushed = false;
				for (int j = 0; j < cols.Count; j++) {
					PhysShape cap = PhysShape.MakeCapsule(pos + oa, pos + ob, me.R);
					if (!cap.Near(shapes[j], 0)) continue;
					Vector3 nr; float d = cap.Penetration(shapes[j], out nr);
					if (d <= 1e-5f) continue;
					pos += nr * d; pushed = true;
					flags |= nr.y > 0.3f ? CollisionFlags.Below : nr.y < -0.3f ? CollisionFlags.Above : CollisionFlags.Sides;
					float into = Vector3.Dot(step, nr);
					if (into < 0) step -= nr * into;
					if (hits.FindIndex(h => h.collider == cols[j]) < 0)
						hits.Add(new ControllerColliderHit { collider = cols[j], normal = nr, point = pos + (nr.y > 0 ? oa : ob) - nr * me.R });
				}
				if (!pushed) break;
			}
		}
		transform.position = pos;
		float dt = Time.deltaTime;
		velocity = dt > 0 ? (pos - start) / dt : Vector3.zero;
		isGrounded = (flags & CollisionFlags.Below) != 0;
		foreach (ControllerColliderHit h in hits) Engine.SendMessage(gameObject, "OnControllerColliderHit", h, false);
		return flags;
	}
}

public class Rigidbody : Component {
	public Vector3 velocity, angularVelocity;
	public bool isKinematic, useGravity = true;
	public float drag, angularDrag = 0.05f, mass = 1;
	internal Vector3 m_force, m_hitVelocity;
	public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier = 0) {
		float dist = (transform.position - position).magnitude;
		if (isKinematic || (radius > 0 && dist > radius)) return;
		Vector3 dir = (transform.position - (position - Vector3.up * upwardsModifier)).normalized;
		m_force += dir * force * (radius > 0 ? 1 - dist / radius : 1);
	}
}

public class Joint : Component {
	public Rigidbody connectedBody;
}

// A body joined to a free body keeps its pose relative to the other one (the free one follows the fixed one).
public class FixedJoint : Joint {
	bool m_linked, m_ownFollows; Vector3 m_relPos; Quaternion m_relRot;
	internal void Follow(bool apply) {
		Rigidbody own = GetComponent<Rigidbody>(), other = connectedBody;
		bool ownFollows = own != null && !own.isKinematic;
		// A null connectedBody leaves the joint unlinked and without effect here, unlike Unity,
		// where a FixedJoint with no connected body holds its body fixed to the world.
		if (other == null || (!ownFollows && other.isKinematic)) { m_linked = false; return; }
		Transform lead = ownFollows ? other.transform : transform, fol = ownFollows ? transform : other.transform;
		if (!m_linked || m_ownFollows != ownFollows) {
			Quaternion inv = Quaternion.Inverse(lead.rotation);
			m_relPos = inv * (fol.position - lead.position); m_relRot = inv * fol.rotation; m_linked = true; m_ownFollows = ownFollows;
		}
		if (!apply) return;
		fol.position = lead.position + lead.rotation * m_relPos; fol.rotation = lead.rotation * m_relRot;
		(ownFollows ? own : other).velocity = ownFollows ? other.velocity : (own != null ? own.velocity : Vector3.zero);
	}
}

public static class Physics {
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	const float ContactMargin = 0.01f;
	static HashSet<(Collider, Collider)> s_triggers = new HashSet<(Collider, Collider)>(), s_contacts = new HashSet<(Collider, Collider)>();
	// The layer collision matrix: pairs of layers that neither collide nor trigger.
	static readonly bool[,] s_ignored = new bool[32, 32];
	public static void IgnoreLayerCollision(int layer1, int layer2) { s_ignored[layer1, layer2] = s_ignored[layer2, layer1] = true; }
	internal static bool Ignored(Collider a, Collider b) { return s_ignored[a.gameObject.layer, b.gameObject.layer]; }
	[System.Runtime.CompilerServices.ModuleInitializer] internal static void InitStep() { Engine.PhysicsStep = Simulate; }

	public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = -5) {
		RaycastHit h; return Raycast(origin, direction, out h, distance, layerMask);
	}
	public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = -5) {
		RaycastHit h; return Raycast(ray.origin, ray.direction, out h, distance, layerMask);
	}
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -5) {
		return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
	}
	// Unity 4: triggers are hit too; layer 2 (Ignore Raycast) is left out by the default mask.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -5) {
		hitInfo = new RaycastHit(); bool found = false;
		foreach (Collider c in Engine.Live<Collider>())
			if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Cast(c, c.World(), origin, direction, distance, ref hitInfo)) {
				found = true; distance = hitInfo.distance;
			}
		return found;
	}
	internal static bool Cast(Collider c, PhysShape s, Vector3 o, Vector3 d, float max, ref RaycastHit hit) {
		d = d.normalized; float t; Vector3 n;
		if (d.sqrMagnitude == 0 || !s.Ray(o, d, max, out t, out n)) return false;
		hit.m_point = o + d * t; hit.m_normal = n; hit.m_distance = t; hit.m_collider = c;
		return true;
	}

	static bool Had(HashSet<(Collider, Collider)> set, Collider a, Collider b) { return set.Contains((a, b)) || set.Contains((b, a)); }
	static int Depth(Transform t) { int d = 0; for (; t != null; t = t.parent) d++; return d; }

	// One fixed step: free bodies move, stop on solid colliders, then trigger and collision messages go out.
	internal static void Simulate(float dt) {
		foreach (FixedJoint j in Engine.Live<FixedJoint>()) j.Follow(false);
		List<Rigidbody> moved = new List<Rigidbody>(); List<Vector3> pos = new List<Vector3>(); List<Quaternion> rot = new List<Quaternion>();
		foreach (Rigidbody rb in Engine.Live<Rigidbody>()) {
			if (rb.isKinematic) { rb.m_force = Vector3.zero; continue; }
			rb.velocity += (rb.m_force / Math.Max(rb.mass, 1e-6f) + (rb.useGravity ? gravity : Vector3.zero)) * dt;
			rb.m_force = Vector3.zero;
			rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
			rb.angularVelocity *= Math.Max(0, 1 - rb.angularDrag * dt);
			if (rb.angularVelocity.magnitude > 7) rb.angularVelocity = rb.angularVelocity.normalized * 7;
			Vector3 w = rb.angularVelocity; Transform t = rb.transform;
			moved.Add(rb); pos.Add(t.position + rb.velocity * dt);
			rot.Add(w.sqrMagnitude > 0 ? Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * t.rotation : t.rotation);
		}
		List<int> order = new List<int>(); for (int i = 0; i < moved.Count; i++) order.Add(i);
		order.Sort((a, b) => Depth(moved[a].transform).CompareTo(Depth(moved[b].transform)));
		foreach (int i in order) { moved[i].transform.position = pos[i]; moved[i].transform.rotation = rot[i]; moved[i].m_hitVelocity = moved[i].velocity; }
		foreach (FixedJoint j in Engine.Live<FixedJoint>()) j.Follow(true);

		List<Collider> cs = new List<Collider>(); List<Rigidbody> rbs = new List<Rigidbody>();
		foreach (Collider c in Engine.Live<Collider>()) if (c.enabled) { cs.Add(c); rbs.Add(c.attachedRigidbody); }
		int n = cs.Count;
		PhysShape[] sh = new PhysShape[n]; bool[] dyn = new bool[n], trg = new bool[n];
		for (int i = 0; i < n; i++) { sh[i] = cs[i].World(); dyn[i] = rbs[i] != null && !rbs[i].isKinematic; trg[i] = cs[i].isTrigger; }
		// free bodies stop on solid colliders that are not free bodies; the normal speed goes, friction takes some of the rest
		for (int i = 0; i < n; i++) {
			if (!dyn[i] || trg[i]) continue;
			for (int j = 0; j < n; j++) {
				if (dyn[j] || trg[j] || !sh[i].Near(sh[j], 0) || Ignored(cs[i], cs[j])) continue;
				Vector3 nr; float d = sh[i].Penetration(sh[j], out nr);
				if (d <= 0) continue;
				Rigidbody rb = rbs[i]; rb.transform.position += nr * d; sh[i] = sh[i].Moved(nr * d);
				float vn = Vector3.Dot(rb.velocity, nr);
				if (vn >= 0) continue;
				Vector3 vt = rb.velocity - nr * vn; float m = vt.magnitude, f = Math.Min(m, -vn * 0.6f);
				rb.velocity = m > 0 ? vt * (1 - f / m) : vt;
				rb.angularVelocity *= 0.9f;
			}
		}
		HashSet<(Collider, Collider)> trig = new HashSet<(Collider, Collider)>(), cont = new HashSet<(Collider, Collider)>();
		List<(Collider, Collider, string, object)> msgs = new List<(Collider, Collider, string, object)>();
		for (int i = 0; i < n; i++) {
			if (!dyn[i] && !trg[i]) continue;
			for (int j = 0; j < n; j++) {
				if (j == i || ((dyn[j] || trg[j]) && j < i) || !sh[i].Near(sh[j], ContactMargin) || (rbs[i] is not null && ReferenceEquals(rbs[i], rbs[j])) || Ignored(cs[i], cs[j])) continue;
				Collider a = cs[i], b = cs[j]; Vector3 nr;
				if (trg[i] || trg[j]) {
					if (rbs[i] == null && rbs[j] == null && !(a is CharacterController) && !(b is CharacterController)) continue;
					if (sh[i].Penetration(sh[j], out nr) <= 0) continue;
					string m = Had(s_triggers, a, b) ? "OnTriggerStay" : "OnTriggerEnter";
					trig.Add((a, b)); msgs.Add((a, b, m, b)); msgs.Add((b, a, m, a));
				} else if (sh[i].Penetration(sh[j], out nr) > -ContactMargin) {
					// Only OnCollisionEnter is sent, once for each new touching pair; unlike
					// Unity, this stub never sends OnCollisionStay or OnCollisionExit.
					cont.Add((a, b));
					if (Had(s_contacts, a, b)) continue;
					Vector3 rv = Vel(b, rbs[j], dyn[j]) - Vel(a, rbs[i], dyn[i]);
					float mass = dyn[i] ? rbs[i].mass : rbs[j].mass;
					msgs.Add((a, b, "OnCollisionEnter", new Collision { collider = b, rigidbody = rbs[j], gameObject = b.gameObject, relativeVelocity = rv, impactForceSum = rv * mass }));
					msgs.Add((b, a, "OnCollisionEnter", new Collision { collider = a, rigidbody = rbs[i], gameObject = a.gameObject, relativeVelocity = -rv, impactForceSum = -rv * mass }));
				}
			}
		}
		// no exit for a collider that was disabled, deactivated or destroyed
		foreach ((Collider a, Collider b) in s_triggers)
			if (!Had(trig, a, b) && a.Active && b.Active) { msgs.Add((a, b, "OnTriggerExit", b)); msgs.Add((b, a, "OnTriggerExit", a)); }
		s_triggers = trig; s_contacts = cont;
		foreach ((Collider self, Collider other, string m, object arg) in msgs) {
			bool trigger = m[2] == 'T';
			Rigidbody rb = self.attachedRigidbody;
			Engine.SendMessage(self.gameObject, m, arg, trigger);
			if (rb != null && rb.gameObject != self.gameObject) Engine.SendMessage(rb.gameObject, m, arg, trigger);
		}
	}
	static Vector3 Vel(Collider c, Rigidbody rb, bool dyn) {
		if (rb != null) return dyn ? rb.m_hitVelocity : rb.velocity;
		CharacterController cc = c as CharacterController;
		return cc != null ? cc.velocity : Vector3.zero;
	}
}
}
