// Stand-in for the engine's math types, with only the members the game, the controller stand-ins
// and example/ use. Angles are in degrees; euler angles apply z, then x, then y.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0f, 0f, 0f); }
		}

		public float magnitude {
			get { return (float) Math.Sqrt (x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public void Normalize () {
			this = normalized;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}

		public static Vector3 operator / (Vector3 a, float f) {
			return new Vector3 (a.x / f, a.y / f, a.z / f);
		}

		public override string ToString () {
			return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion (0f, 0f, 0f, 1f); }
		}

		public static Quaternion Euler (float x, float y, float z) {
			return Axis (0f, 1f, 0f, y) * Axis (1f, 0f, 0f, x) * Axis (0f, 0f, 1f, z);
		}

		private static Quaternion Axis (float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360.0;
			float s = (float) Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float) Math.Cos (half));
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public Vector3 eulerAngles {
			get {
				double sinX = Math.Clamp (-2.0 * (y * z - w * x), -1.0, 1.0);
				double ex = Math.Asin (sinX);
				double ey = Math.Atan2 (2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
				double ez = Math.Atan2 (2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		private static float Degrees (double radians) {
			float d = (float) (radians * 180.0 / Math.PI);
			if (d < 0f) {
				d += 360f;
			}
			return d >= 360f ? 0f : d;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0f) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}

		public override string ToString () {
			return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1}, {w:F1})");
		}
	}

	/// <summary>
	/// Holds a rotation and a translation: transforms here have no scale.
	/// </summary>
	public struct Matrix4x4 {
		private Vector3 translation;
		private Quaternion rotation;

		internal Matrix4x4 (Vector3 translation, Quaternion rotation) {
			this.translation = translation;
			this.rotation = rotation;
		}

		public static Matrix4x4 identity {
			get { return new Matrix4x4 (Vector3.zero, Quaternion.identity); }
		}

		public Vector3 MultiplyPoint (Vector3 point) {
			return rotation * point + translation;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color yellow { get { return new Color (1f, 0.92f, 0.016f, 1f); } }
		public static Color red { get { return new Color (1f, 0f, 0f, 1f); } }
		public static Color blue { get { return new Color (0f, 0f, 1f, 1f); } }
		public static Color magenta { get { return new Color (1f, 0f, 1f, 1f); } }

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static Color Lerp (Color from, Color to, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
				from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public override string ToString () {
			return FormattableString.Invariant ($"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})");
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs (f);
		}

		/// <summary>
		/// The shortest signed turn from current to target, in -180..180.
		/// </summary>
		public static float DeltaAngle (float current, float target) {
			float delta = ((target - current) % 360f + 360f) % 360f;
			return delta > 180f ? delta - 360f : delta;
		}
	}

	public static class Random {
		private static System.Random generator = new System.Random ();

		/// <summary>
		/// In 0..1, 1 excluded.
		/// </summary>
		public static float value {
			// Unity's Random.value can also return 1.0, but System.Random.NextDouble here never
			// does.
			get { return (float) generator.NextDouble (); }
		}

		/// <summary>
		/// From min up to max, max excluded.
		/// </summary>
		public static int Range (int min, int max) {
			// Like Unity's integer Range, max is excluded. Unlike Unity, the generator has no seed
			// that a script can set.
			return generator.Next (min, max);
		}
	}
}
