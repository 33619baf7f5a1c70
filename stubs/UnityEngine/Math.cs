// Stands in for Unity's math types: Vector2, Vector3, Quaternion, Color, Bounds, Ray, Mathf, Random (Unity 4 semantics).
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
	public float this[int i] {
		get { return i == 0 ? x : i == 1 ? y : i == 2 ? z : throw new IndexOutOfRangeException("Invalid Vector3 index!"); }
		set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else throw new IndexOutOfRangeException("Invalid Vector3 index!"); }
	}
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 back { get { return new Vector3(0, 0, -1); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { return Normalize(this); } }
	public void Normalize() { this = Normalize(this); }
	public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Reflect(Vector3 dir, Vector3 normal) { return dir - 2 * Dot(normal, dir) * normal; }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
	public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals(object o) { return o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
	public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z), t = 2 * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
	public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
	public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
	public override bool Equals(object o) { return o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
	public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
	public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return n > 0 ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity; }
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		axis = axis.normalized; if (axis.sqrMagnitude == 0) return identity;
		float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
	}
	// Unity order: Z first, then X, then Y (in the parent's frame).
	public static Quaternion Euler(float x, float y, float z) { return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward); }
	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
	public Vector3 eulerAngles {
		get {
			float m12 = 2 * (y * z - w * x), sx = Mathf.Clamp(-m12, -1, 1), ex, ey, ez;
			ex = (float)Math.Asin(sx);
			if (Math.Abs(sx) < 0.99999f) {
				ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
			} else {
				ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)); ez = 0;
			}
			return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
		}
		set { this = Euler(value); }
	}
	static float Wrap(float a) { a %= 360f; if (a < 0) a += 360f; return a >= 360f || a == 0 ? 0 : a; }
	public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
	public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
		// A zero forward silently gives identity in this stub; Unity also returns identity but
		// logs that the viewing vector is zero.
		Vector3 f = forward.normalized; if (f.sqrMagnitude == 0) return identity;
		Vector3 r = Vector3.Cross(up, f);
		if (r.sqrMagnitude < 1e-12f) return FromToRotation(Vector3.forward, f);
		r = r.normalized; Vector3 u = Vector3.Cross(f, r);
		return FromMatrix(r.x, u.x, f.x, r.y, u.y, f.y, r.z, u.z, f.z);
	}
	static Quaternion FromMatrix(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22) {
		float t = m00 + m11 + m22, s;
		if (t > 0) { s = (float)Math.Sqrt(t + 1) * 2; return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4); }
		if (m00 > m11 && m00 > m22) { s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2; return new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
		if (m11 > m22) { s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2; return new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s); }
		s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2; return new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4, (m10 - m01) / s);
	}
	public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
		Vector3 f = from.normalized, t = to.normalized; float d = Vector3.Dot(f, t);
		if (d >= 1 - 1e-6f) return identity;
		if (d <= -1 + 1e-6f) {
			Vector3 axis = Vector3.Cross(Vector3.right, f);
			if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, f);
			return AngleAxis(180, axis);
		}
		Vector3 c = Vector3.Cross(f, t); float s = (float)Math.Sqrt((1 + d) * 2);
		return Norm(new Quaternion(c.x / s, c.y / s, c.z / s, s / 2));
	}
	static Quaternion Norm(Quaternion q) { float m = (float)Math.Sqrt(Dot(q, q)); return m > 0 ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : identity; }
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t); if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		return Norm(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
	}
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t); float d = Dot(a, b);
		if (d < 0) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
		if (d > 0.9995f) return Lerp(a, b, t);
		double th = Math.Acos(d), sn = Math.Sin(th);
		float ka = (float)(Math.Sin((1 - t) * th) / sn), kb = (float)(Math.Sin(t * th) / sn);
		return new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
	}
	public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ", " + w.ToString("F1") + ")"; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) {}
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color black { get { return new Color(0, 0, 0, 1); } }
	public static Color red { get { return new Color(1, 0, 0, 1); } }
	public static Color yellow { get { return new Color(1, 0.921568632f, 0.0156862754f, 1); } }
	public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
	public static Color clear { get { return new Color(0, 0, 0, 0); } }
	/// <summary>
	/// Channels are compared exactly here, unlike Unity, which compares two colours approximately
	/// through their Vector4 form.
	/// </summary>
	public static bool operator ==(Color l, Color r) { return l.r == r.r && l.g == r.g && l.b == r.b && l.a == r.a; }
	public static bool operator !=(Color l, Color r) { return !(l == r); }
	public override bool Equals(object o) { return o is Color && this == (Color)o; }
	public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
	public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
}

public struct Ray {
	Vector3 m_origin, m_direction;
	public Ray(Vector3 origin, Vector3 direction) { m_origin = origin; m_direction = direction.normalized; }
	public Vector3 origin { get { return m_origin; } set { m_origin = value; } }
	public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
	public override string ToString() { return "Origin: " + m_origin + ", Dir: " + m_direction; }
}

public struct Bounds {
	Vector3 m_center, m_extents;
	public Bounds(Vector3 center, Vector3 size) { m_center = center; m_extents = size * 0.5f; }
	public Vector3 center { get { return m_center; } set { m_center = value; } }
	public Vector3 size { get { return m_extents * 2; } set { m_extents = value * 0.5f; } }
	public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
	public Vector3 min { get { return m_center - m_extents; } }
	public Vector3 max { get { return m_center + m_extents; } }
	public bool Contains(Vector3 p) {
		Vector3 lo = min, hi = max;
		return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
	}
	public override string ToString() { return "Center: " + m_center + ", Extents: " + m_extents; }
}

public static class Mathf {
	public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI, Epsilon = float.Epsilon, Infinity = float.PositiveInfinity;
	public static float Abs(float f) { return Math.Abs(f); }
	public static int Abs(int i) { return Math.Abs(i); }
	public static float Min(float a, float b) { return a < b ? a : b; }
	public static int Min(int a, int b) { return a < b ? a : b; }
	public static float Max(float a, float b) { return a > b ? a : b; }
	public static int Max(int a, int b) { return a > b ? a : b; }
	public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
	public static float Clamp01(float v) { return Clamp(v, 0, 1); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Tan(float f) { return (float)Math.Tan(f); }
	public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static float Round(float f) { return (float)Math.Round(f); }
	public static float MoveTowards(float cur, float target, float maxDelta) { return Math.Abs(target - cur) <= maxDelta ? target : cur + Sign(target - cur) * maxDelta; }
}

public static class Random {
	static System.Random s_rng = new System.Random();
	static int s_seed;
	/// <summary>
	/// A seed replays this stub's System.Random sequence, so the numbers for a given seed differ
	/// from those Unity's own generator gives for the same seed.
	/// </summary>
	public static int seed { get { return s_seed; } set { s_seed = value; s_rng = new System.Random(value); } }
	/// <summary>
	/// NextDouble never returns 1, so this gives [0, 1), where Unity's Random.value includes 1.
	/// </summary>
	public static float value { get { return (float)s_rng.NextDouble(); } }
	/// <summary>
	/// The maximum is never reached here, whereas Unity's float Range may return the maximum
	/// itself.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)s_rng.NextDouble() * (max - min); }
	public static int Range(int min, int max) { return max > min ? s_rng.Next(min, max) : max == min ? min : s_rng.Next(max + 1, min + 1); }
	[Obsolete("Use Random.Range instead")] public static float RandomRange(float min, float max) { return Range(min, max); }
	[Obsolete("Use Random.Range instead")] public static int RandomRange(int min, int max) { return Range(min, max); }
}
}
