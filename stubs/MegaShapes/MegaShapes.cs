// Stands in for the MegaShapes spline plugin: the spline math (cubic Bezier, arc length, nearest point) is real;
// mesh deformation (MegaWorldPathDeform, MegaModifyObject, MegaStretch, BuildMesh) is state only.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MegaAxis { X, Y, Z }

[Serializable]
public class MegaKnot {
	public Vector3 p, invec, outvec;
	public float length, seglength; // length: spline length up to the end of the segment that starts here
	public bool notlocked;
}

// Segment k runs p[k], outvec[k], invec[k+1], p[k+1]; a closed spline adds the segment from the last knot to knot 0.
// u is the raw parameter 0..segment count; a table of Steps chords per segment maps arc length to u.
[Serializable]
public class MegaSpline {
	public List<MegaKnot> knots = new List<MegaKnot>();
	public bool closed;
	public float length;
	[NonSerialized] Vector3[] m_snap, m_pts;
	[NonSerialized] float[] m_cum;
	[NonSerialized] bool m_snapClosed;
	[NonSerialized] int m_steps;

	public void AddKnot(Vector3 p, Vector3 invec, Vector3 outvec) {
		knots.Add(new MegaKnot { p = p, invec = invec, outvec = outvec });
	}

	internal int Segs { get { int n = knots.Count; return n < 2 ? 0 : closed ? n : n - 1; } }

	void Seg(float u, out MegaKnot a, out MegaKnot b, out float t) {
		int s = Segs;
		u = Mathf.Clamp(u, 0, s);
		int k = Math.Min((int)u, s - 1);
		t = u - k; a = knots[k]; b = knots[(k + 1) % knots.Count];
	}

	internal Vector3 Eval(float u) {
		if (knots.Count == 0) return Vector3.zero;
		if (Segs == 0) return knots[0].p;
		MegaKnot a, b; float t; Seg(u, out a, out b, out t);
		float it = 1 - t;
		return a.p * (it * it * it) + a.outvec * (3 * it * it * t) + b.invec * (3 * it * t * t) + b.p * (t * t * t);
	}

	// Unit tangent (local) at u; where a handle sits on its knot the derivative vanishes and a point just inside is used.
	internal Vector3 Tangent(float u) {
		if (Segs == 0) return Vector3.forward;
		MegaKnot a, b; float t; Seg(u, out a, out b, out t);
		Vector3 d = Deriv(a, b, t);
		if (d.magnitude < 1e-4f) d = Deriv(a, b, t < 0.5f ? t + 1e-3f : t - 1e-3f);
		if (d.magnitude < 1e-4f) d = b.p - a.p;
		return d.magnitude < 1e-5f ? Vector3.forward : d.normalized;
	}

	static Vector3 Deriv(MegaKnot a, MegaKnot b, float t) {
		float it = 1 - t;
		return (a.outvec - a.p) * (it * it) + (b.invec - a.outvec) * (2 * it * t) + (b.p - b.invec) * (t * t);
	}

	static bool Same(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }

	// Callers edit knots in place: the table is rebuilt whenever they differ from the last build.
	internal void Fresh() {
		bool stale = m_cum == null || m_snap == null || m_snap.Length != knots.Count * 3 || m_snapClosed != closed;
		for (int i = 0; !stale && i < knots.Count; i++) {
			MegaKnot k = knots[i];
			stale = !Same(k.p, m_snap[i * 3]) || !Same(k.invec, m_snap[i * 3 + 1]) || !Same(k.outvec, m_snap[i * 3 + 2]);
		}
		if (stale) CalcLength(64);
	}

	internal float CalcLength(int steps) {
		int s = Segs;
		steps = Math.Max(steps, 4);
		float[] cum = new float[s * steps + 1];
		Vector3[] pts = new Vector3[cum.Length];
		pts[0] = Eval(0);
		for (int j = 1; j < cum.Length; j++) {
			pts[j] = Eval((float)j / steps);
			cum[j] = cum[j - 1] + (pts[j] - pts[j - 1]).magnitude;
		}
		Vector3[] snap = new Vector3[knots.Count * 3];
		for (int k = 0; k < knots.Count; k++) {
			MegaKnot kn = knots[k];
			kn.seglength = k < s ? cum[(k + 1) * steps] - cum[k * steps] : 0;
			kn.length = cum[Math.Min(k + 1, s) * steps];
			snap[k * 3] = kn.p; snap[k * 3 + 1] = kn.invec; snap[k * 3 + 2] = kn.outvec;
		}
		m_snap = snap; m_snapClosed = closed; m_cum = cum; m_pts = pts; m_steps = steps;
		length = cum[cum.Length - 1];
		return length;
	}

	internal float Length { get { Fresh(); return length; } }

	// alpha 0..1 over the whole spline (by arc length when byLength, else evenly per segment) -> u
	internal float ToU(float alpha, bool byLength) {
		Fresh();
		alpha = closed ? alpha - Mathf.Floor(alpha) : Mathf.Clamp01(alpha);
		if (!byLength || length <= 0) return alpha * Segs;
		float d = alpha * length;
		int lo = 0, hi = m_cum.Length - 1;
		while (hi - lo > 1) { int m = (lo + hi) / 2; if (m_cum[m] <= d) lo = m; else hi = m; }
		float seg = m_cum[hi] - m_cum[lo];
		return (lo + (seg > 0 ? Mathf.Clamp01((d - m_cum[lo]) / seg) : 0)) / m_steps;
	}

	internal float ToAlpha(float u, bool byLength) {
		Fresh();
		int s = Segs;
		if (s == 0) return 0;
		if (!byLength || length <= 0) return Mathf.Clamp01(u / s);
		float f = u * m_steps;
		int j = Math.Min((int)f, m_cum.Length - 2);
		return Mathf.Clamp01((m_cum[j] + (m_cum[j + 1] - m_cum[j]) * (f - j)) / length);
	}

	// u of the point nearest p: scan of the cached table points, then `iterations` passes narrowing the bracket 4x each.
	internal float Nearest(Vector3 p, int iterations) {
		Fresh();
		int s = Segs;
		if (s == 0) return 0;
		int best = 0; float bd = float.MaxValue;
		for (int j = 0; j < m_pts.Length; j++) { float d = (m_pts[j] - p).sqrMagnitude; if (d < bd) { bd = d; best = j; } }
		float u = (float)best / m_steps, lo = Math.Max(0, u - 1f / m_steps), hi = Math.Min(s, u + 1f / m_steps);
		for (int it = 0; it < Math.Max(1, iterations); it++) {
			float step = (hi - lo) / 8;
			for (int i = 0; i <= 8; i++) {
				float v = lo + step * i, d = (Eval(v) - p).sqrMagnitude;
				if (d < bd) { bd = d; u = v; }
			}
			lo = Math.Max(lo, u - step); hi = Math.Min(hi, u + step);
		}
		return u;
	}
}

// Positions come back in the shape's local space unless the name says World.
public class MegaShape : MonoBehaviour {
	public List<MegaSpline> splines = new List<MegaSpline> { new MegaSpline() };
	public bool normalizedInterp = true; // alpha by arc length (true) or evenly per segment (false)
	public float Rotate;

	public float CalcLengthOnce { get { return GetCurveLength(0); } }

	public void CalcLength() { foreach (MegaSpline s in splines) s.CalcLength(64); }

	public float CalcLength(int curve, int steps) { return splines[curve].CalcLength(steps); }

	public float GetCurveLength(int curve) { return splines[curve].Length; }

	public Vector3 InterpCurve3D(int curve, float alpha) { return InterpCurve3D(curve, alpha, normalizedInterp); }

	public Vector3 InterpCurve3D(int curve, float alpha, bool type) {
		MegaSpline s = splines[curve];
		return s.Eval(s.ToU(alpha, type));
	}

	public Vector3 GetKnotPos(int curve, int knot) { return splines[curve].knots[knot].p; }

	public MegaSpline NewSpline() {
		MegaSpline s = new MegaSpline();
		splines.Add(s);
		return s;
	}

	// p in local space; returns the nearest local point on spline 0, its segment, local unit tangent and alpha.
	public Vector3 FindNearestPoint(Vector3 p, int iterations, ref int kn, ref Vector3 tangent, ref float alpha) {
		MegaSpline s = splines[0];
		float u = s.Nearest(p, iterations);
		kn = Math.Min((int)u, Math.Max(0, s.Segs - 1));
		tangent = s.Tangent(u);
		alpha = s.ToAlpha(u, normalizedInterp);
		return s.Eval(u);
	}

	// The same in world space (point in, point and tangent out).
	public Vector3 FindNearestPointWorldCached(Vector3 p, int iterations, ref int kn, ref Vector3 tangent, ref float alpha) {
		Vector3 lp = FindNearestPoint(transform.InverseTransformPoint(p), iterations, ref kn, ref tangent, ref alpha);
		Vector3 wp = transform.TransformPoint(lp);
		tangent = (transform.TransformPoint(lp + tangent) - wp).normalized;
		return wp;
	}

	// World unit direction of travel at alpha on spline 0.
	public Vector3 FindForwardAtAlphaWorld(float alpha) {
		MegaSpline s = splines[0];
		float u = s.ToU(alpha, normalizedInterp);
		Vector3 lp = s.Eval(u);
		return (transform.TransformPoint(lp + s.Tangent(u)) - transform.TransformPoint(lp)).normalized;
	}

	public void BuildMesh() {}
}

public class MegaShapeArc : MegaShape {}

public class MegaWorldPathDeform : MonoBehaviour {
	public MegaShape path;
	public float stretch = 1, rotate;
	public Vector3 gizmoScale = Vector3.one;
}

public class MegaModifyObject : MonoBehaviour {
	public bool recalcbounds, recalcnorms, recalcCollider;
}

public class MegaStretch : MonoBehaviour {
	public float amount;
}
