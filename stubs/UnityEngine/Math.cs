// Stand-in for the Unity engine (UnityEngine), written for this project from its callers: not Unity's code.
// Vector3, Quaternion, Color, Bounds, Mathf and Random.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0f) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one {
			get { return new Vector3 (1, 1, 1); }
		}

		public float magnitude {
			get { return (float) Math.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a) {
			return new Vector3 (-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a) {
			return a * d;
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		// Approximate, as in Unity: MonsterController compares positions it moved with MoveTowards.
		public static bool operator == (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		/// <summary>
		/// Equals is approximate here, going through ==, while Unity's Equals compares the three
		/// components exactly.
		/// </summary>
		public override bool Equals (object other) {
			return other is Vector3 v && this == v;
		}

		public override int GetHashCode () {
			return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2;
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01 (t);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Min (Vector3 a, Vector3 b) {
			return new Vector3 (Mathf.Min (a.x, b.x), Mathf.Min (a.y, b.y), Mathf.Min (a.z, b.z));
		}

		public static Vector3 Max (Vector3 a, Vector3 b) {
			return new Vector3 (Mathf.Max (a.x, b.x), Mathf.Max (a.y, b.y), Mathf.Max (a.z, b.z));
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion (0, 0, 0, 1); }
		}

		// Degrees; z first, then x, then y, as in Unity.
		public static Quaternion Euler (Vector3 euler) {
			float r = (float) Math.PI / 360f;
			Quaternion qx = new Quaternion ((float) Math.Sin (euler.x * r), 0, 0, (float) Math.Cos (euler.x * r));
			Quaternion qy = new Quaternion (0, (float) Math.Sin (euler.y * r), 0, (float) Math.Cos (euler.y * r));
			Quaternion qz = new Quaternion (0, 0, (float) Math.Sin (euler.z * r), (float) Math.Cos (euler.z * r));
			return qy * qx * qz;
		}

		public Vector3 eulerAngles {
			get {
				double d = 180 / Math.PI;
				double ex = Math.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1)) * d;
				double ey = Math.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) * d;
				double ez = Math.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * d;
				return new Vector3 ((float) (ex + 360) % 360, (float) (ey + 360) % 360, (float) (ez + 360) % 360);
			}
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			// v + 2w (u x v) + 2 u x (u x v), with u the vector part
			float cx = q.y * v.z - q.z * v.y, cy = q.z * v.x - q.x * v.z, cz = q.x * v.y - q.y * v.x;
			return new Vector3 (
				v.x + 2 * (q.w * cx + q.y * cz - q.z * cy),
				v.y + 2 * (q.w * cy + q.z * cx - q.x * cz),
				v.z + 2 * (q.w * cz + q.x * cy - q.y * cx));
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color (1, 1, 1, 1); }
		}
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public Vector3 min {
			get { return center - size / 2f; }
		}

		public Vector3 max {
			get { return center + size / 2f; }
		}

		public bool Intersects (Bounds other) {
			return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y
				&& min.z <= other.max.z && max.z >= other.min.z;
		}
	}

	public static class Mathf {
		public static float Max (float a, float b) {
			return a > b ? a : b;
		}

		public static int Max (int a, int b) {
			return a > b ? a : b;
		}

		public static float Min (float a, float b) {
			return a < b ? a : b;
		}

		public static int Min (int a, int b) {
			return a < b ? a : b;
		}

		public static float Pow (float f, float p) {
			return (float) Math.Pow (f, p);
		}

		public static float Abs (float f) {
			return Math.Abs (f);
		}

		public static float Clamp01 (float value) {
			return value < 0f ? 0f : value > 1f ? 1f : value;
		}

		// t is clamped to [0, 1].
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01 (t);
		}
	}

	public static class Random {
		static System.Random _random = new System.Random ();

		/// <summary>
		/// A seed here gives System.Random's sequence, not the numbers Unity's generator draws for
		/// the same seed.
		/// </summary>
		public static void InitState (int seed) {
			_random = new System.Random (seed);
		}

		// The maximum is excluded.
		public static int Range (int min, int max) {
			return max <= min ? min : _random.Next (min, max);
		}

		// The maximum is included.
		public static float Range (float min, float max) {
			return min + (max - min) * (_random.Next (16777217) / 16777216f);
		}
	}
}
