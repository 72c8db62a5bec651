// Stand-in for Unity's math types (Vector2/3, Quaternion, Matrix4x4, Mathf, Color, Rect, Ray, Random):
// the plain engine part that the game's scripts call, written for this project's host.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public static Vector2 one => new Vector2 (1, 1);
		public float magnitude => (float)Math.Sqrt (x * x + y * y);
		public static float Distance (Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator / (Vector2 a, float d) => new Vector2 (a.x / d, a.y / d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override bool Equals (object o) => o is Vector2 v && x == v.x && y == v.y;
		public override int GetHashCode () => HashCode.Combine (x, y);
		public override string ToString () => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) { this.x = x; this.y = y; z = 0; }
		/// <summary>
		/// Indices other than 0 and 1 all read and write z in this stub, unlike Unity, which throws
		/// IndexOutOfRangeException for any index outside 0 to 2.
		/// </summary>
		public float this [int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 back => new Vector3 (0, 0, -1);
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized => Normalize (this);
		public static Vector3 Normalize (Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 MoveTowards (Vector3 a, Vector3 b, float d) { Vector3 v = b - a; float m = v.magnitude; return m <= d || m == 0 ? b : a + v / m * d; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode () => HashCode.Combine (x, y, z);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			axis = axis.normalized;
			double h = angle * Mathf.Deg2Rad * 0.5, s = Math.Sin (h);
			return new Quaternion ((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos (h));
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
				float ex = (float)Math.Asin (Mathf.Clamp (-f.y, -1, 1)) * Mathf.Rad2Deg, ey, ez;
				if (Math.Abs (f.y) < 0.99999f) {
					ey = (float)Math.Atan2 (f.x, f.z) * Mathf.Rad2Deg;
					ez = (float)Math.Atan2 (r.y, u.y) * Mathf.Rad2Deg;
				} else {
					ey = (float)Math.Atan2 (-r.z, r.x) * Mathf.Rad2Deg;
					ez = 0;
				}
				return new Vector3 (Mathf.Repeat (ex, 360), Mathf.Repeat (ey, 360), Mathf.Repeat (ez, 360));
			}
			set { this = Euler (value); }
		}
		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
		public static Quaternion LookRotation (Vector3 forward) => LookRotation (forward, Vector3.up);
		/// <summary>
		/// The up argument is ignored in this stub. The rotation is built from the forward
		/// direction's yaw and pitch with zero roll, so it always stays upright, while Unity turns
		/// the result about forward to line its up axis with the given up vector.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			if (forward.sqrMagnitude < 1e-10f) return identity;
			Vector3 f = forward.normalized;
			float yaw = (float)Math.Atan2 (f.x, f.z) * Mathf.Rad2Deg;
			float pitch = (float)Math.Asin (Mathf.Clamp (-f.y, -1, 1)) * Mathf.Rad2Deg;
			return Euler (pitch, yaw, 0);
		}
		public static Quaternion FromToRotation (Vector3 from, Vector3 to)
		{
			from = from.normalized; to = to.normalized;
			float d = Vector3.Dot (from, to);
			if (d > 0.999999f) return identity;
			Vector3 axis = Vector3.Cross (from, to);
			if (axis.sqrMagnitude < 1e-10f) { axis = Vector3.Cross (Vector3.right, from); if (axis.sqrMagnitude < 1e-10f) axis = Vector3.Cross (Vector3.up, from); }
			return AngleAxis ((float)Math.Acos (Mathf.Clamp (d, -1, 1)) * Mathf.Rad2Deg, axis);
		}
		public override bool Equals (object o) => o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w;
		public override int GetHashCode () => HashCode.Combine (x, y, z, w);
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };
		public static Matrix4x4 TRS (Vector3 p, Quaternion q, Vector3 s)
		{
			Vector3 a = q * new Vector3 (s.x, 0, 0), b = q * new Vector3 (0, s.y, 0), c = q * new Vector3 (0, 0, s.z);
			return new Matrix4x4 { m00 = a.x, m10 = a.y, m20 = a.z, m01 = b.x, m11 = b.y, m21 = b.z, m02 = c.x, m12 = c.y, m22 = c.z,
				m03 = p.x, m13 = p.y, m23 = p.z, m33 = 1 };
		}
		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b)
		{
			float[] x = a.ToArray (), y = b.ToArray (), r = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++) r [i * 4 + j] += x [i * 4 + k] * y [k * 4 + j];
			return FromArray (r);
		}
		float[] ToArray () => new [] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
		static Matrix4x4 FromArray (float[] r) => new Matrix4x4 { m00 = r [0], m01 = r [1], m02 = r [2], m03 = r [3], m10 = r [4], m11 = r [5], m12 = r [6], m13 = r [7],
			m20 = r [8], m21 = r [9], m22 = r [10], m23 = r [11], m30 = r [12], m31 = r [13], m32 = r [14], m33 = r [15] };
		public Vector3 MultiplyPoint3x4 (Vector3 p) => new Vector3 (m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
		public Vector3 MultiplyVector (Vector3 v) => new Vector3 (m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z);
		public Matrix4x4 inverse {
			get {
				// Gauss-Jordan elimination on [M | I].
				float[] a = ToArray (), inv = identity.ToArray ();
				for (int c = 0; c < 4; c++) {
					int p = c;
					for (int r = c + 1; r < 4; r++) if (Math.Abs (a [r * 4 + c]) > Math.Abs (a [p * 4 + c])) p = r;
					if (Math.Abs (a [p * 4 + c]) < 1e-12f) return new Matrix4x4 ();
					for (int k = 0; k < 4; k++) {
						(a [c * 4 + k], a [p * 4 + k]) = (a [p * 4 + k], a [c * 4 + k]);
						(inv [c * 4 + k], inv [p * 4 + k]) = (inv [p * 4 + k], inv [c * 4 + k]);
					}
					float d = a [c * 4 + c];
					for (int k = 0; k < 4; k++) { a [c * 4 + k] /= d; inv [c * 4 + k] /= d; }
					for (int r = 0; r < 4; r++) {
						if (r == c) continue;
						float f = a [r * 4 + c];
						for (int k = 0; k < 4; k++) { a [r * 4 + k] -= f * a [c * 4 + k]; inv [r * 4 + k] -= f * inv [c * 4 + k]; }
					}
				}
				return FromArray (inv);
			}
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public static int Abs (int i) => Math.Abs (i);
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp (int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static int Max (int a, int b) => Math.Max (a, b);
		public static float Clamp01 (float v) => Clamp (v, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float Sin (float f) => (float)Math.Sin (f);
		public static float Cos (float f) => (float)Math.Cos (f);
		public static float Tan (float f) => (float)Math.Tan (f);
		public static float Sqrt (float f) => (float)Math.Sqrt (f);
		public static float Floor (float f) => (float)Math.Floor (f);
		public static float Ceil (float f) => (float)Math.Ceiling (f);
		public static int RoundToInt (float f) => (int)Math.Round (f);
		public static float Repeat (float t, float length) => Clamp (t - Floor (t / length) * length, 0, length);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1) { }
		public static Color white => new Color (1, 1, 1);
		public static Color black => new Color (0, 0, 0);
		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		public static Color blue => new Color (0, 0, 1);
		public static Color cyan => new Color (0, 1, 1);
		public static Color gray => new Color (0.5f, 0.5f, 0.5f);
		public static Color Lerp (Color x, Color y, float t) { t = Mathf.Clamp01 (t); return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
		public static Color operator - (Color x, Color y) => new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		public static bool operator == (Color x, Color y) { Color d = x - y; return d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a < 1e-10f; }
		public static bool operator != (Color x, Color y) => !(x == y);
		public static implicit operator Color (Color32 c) => new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public override bool Equals (object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
		public override int GetHashCode () => HashCode.Combine (r, g, b, a);
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color32 (Color c) => new Color32 ((byte)Mathf.RoundToInt (Mathf.Clamp01 (c.r) * 255), (byte)Mathf.RoundToInt (Mathf.Clamp01 (c.g) * 255),
			(byte)Mathf.RoundToInt (Mathf.Clamp01 (c.b) * 255), (byte)Mathf.RoundToInt (Mathf.Clamp01 (c.a) * 255));
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2 (x + width / 2, y + height / 2);
		public float xMax => x + width;
		public float yMax => y + height;
		public bool Contains (Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString () => $"(x:{x:F0}, y:{y:F0}, width:{width:F0}, height:{height:F0})";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask m) => m.value;
		public static implicit operator LayerMask (int v) => new LayerMask { value = v };
		public static int GetMask (params string[] names) { int m = 0; foreach (string n in names) { int l = NameToLayer (n); if (l >= 0) m |= 1 << l; } return m; }
		public static int NameToLayer (string n) => Array.IndexOf (layers, n);
		// The project's layers by number, as the host's settings would hold them.
		public static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "global_unit", "ground" };
	}

	public static class Random
	{
		static System.Random rnd = new System.Random ();
		public static void InitState (int seed) { rnd = new System.Random (seed); }
		public static int Range (int min, int max) => max <= min ? min : rnd.Next (min, max);
		/// <summary>
		/// The result never reaches max in this stub, since NextDouble stays below 1, unlike
		/// Unity's float Range, which may return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)rnd.NextDouble () * (max - min);
		/// <summary>
		/// Lies from 0 up to but not including 1 here, while Unity's value can also be exactly 1.
		/// </summary>
		public static float value => (float)rnd.NextDouble ();
	}
}
