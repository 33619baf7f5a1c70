// Stands in for the Unity engine's Transform: local pose stored, world pose computed through the parent chain.
using System.Collections.Generic;

namespace UnityEngine {

/// <summary>
/// Setting parent does not check for a cycle, unlike Unity, which refuses to make a transform the
/// child of itself or of one of its own descendants.
/// </summary>
public class Transform : Component {
	internal Vector3 u_lp = Vector3.zero, u_ls = Vector3.one;
	internal Quaternion u_lr = Quaternion.identity;
	internal Transform u_parent;
	internal readonly List<Transform> u_children = new List<Transform>();

	static Quaternion N(Quaternion q) {
		float m = Mathf.Sqrt(Quaternion.Dot(q, q));
		return m > 0 ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : Quaternion.identity;
	}
	static float D(float a, float b) { return b == 0 ? 0 : a / b; }
	static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }

	public Vector3 localPosition { get { return u_lp; } set { u_lp = value; } }
	public Quaternion localRotation { get { return u_lr; } set { u_lr = N(value); } }
	public Vector3 localScale { get { return u_ls; } set { u_ls = value; } }
	internal Vector3 lossy { get { return u_parent is null ? u_ls : Vector3.Scale(u_parent.lossy, u_ls); } }
	public Vector3 position {
		get { return u_parent is null ? u_lp : u_parent.TransformPoint(u_lp); }
		set { u_lp = u_parent is null ? value : u_parent.InverseTransformPoint(value); }
	}
	public Quaternion rotation {
		get { return u_parent is null ? u_lr : u_parent.rotation * u_lr; }
		set { u_lr = N(u_parent is null ? value : Quaternion.Inverse(u_parent.rotation) * value); }
	}
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
	public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
	public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

	public Vector3 TransformPoint(Vector3 p) {
		Vector3 v = u_lp + u_lr * Vector3.Scale(u_ls, p);
		return u_parent is null ? v : u_parent.TransformPoint(v);
	}
	public Vector3 InverseTransformPoint(Vector3 p) {
		Vector3 v = u_parent is null ? p : u_parent.InverseTransformPoint(p);
		return Div(Quaternion.Inverse(u_lr) * (v - u_lp), u_ls);
	}
	public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

	public void Rotate(Vector3 eulerAngles) { localRotation = u_lr * Quaternion.Euler(eulerAngles); }
	public void Rotate(Vector3 axis, float angle) { localRotation = u_lr * Quaternion.AngleAxis(angle, axis); }
	// Obsolete Unity 4 forms: the angle is in radians; RotateAround turns about a world axis through the object's own position.
	public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
	public void RotateAroundLocal(Vector3 axis, float angle) { localRotation = u_lr * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis); }
	public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
	public void LookAt(Transform target) { LookAt(target.position); }
	public void LookAt(Vector3 worldPosition) {
		Vector3 d = worldPosition - position;
		if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
	}

	public Transform parent { get { return u_parent; } set { SetParentKeepWorld(value); } }
	void SetParentKeepWorld(Transform p) {
		if (ReferenceEquals(p, u_parent)) return;
		Vector3 wp = position, ws = lossy; Quaternion wr = rotation;
		Engine.ChangeActive(u_go, delegate {
			if (u_parent is not null) u_parent.u_children.Remove(this);
			u_parent = p;
			if (p is not null) p.u_children.Add(this);
			position = wp; rotation = wr; u_ls = Div(ws, p is null ? Vector3.one : p.lossy);
		});
	}
	public Transform root { get { Transform t = this; while (t.u_parent is not null) t = t.u_parent; return t; } }
	public int childCount { get { return u_children.Count; } }
	public int GetChildCount() { return u_children.Count; }
	/// <summary>
	/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity throws
	/// its own exception for a child index that is out of bounds.
	/// </summary>
	public Transform GetChild(int index) { return u_children[index]; }
	public Transform Find(string name) {
		Transform t = this;
		foreach (string part in name.Split('/')) {
			Transform next = null;
			foreach (Transform c in t.u_children) if (c.name == part) { next = c; break; }
			if (next is null) return null;
			t = next;
		}
		return t;
	}
	public Transform FindChild(string name) { return Find(name); }
}
}
