/**
 * Stand-in for the engine's value types: vectors, quaternions (maths by System.Numerics, Euler
 * angles in the engine's z, x, y order), colours, rectangles and Mathf.
 */
using System;
using SN = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
		internal SN.Vector3 N { get { return new SN.Vector3(x, y, z); } }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public Vector3 eulerAngles {
			get {
				float ax = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f));
				float ay = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float az = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
		}

		public static Quaternion Euler(Vector3 euler) {
			return From(SN.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
		}
		public static Quaternion AngleAxis(float angle, Vector3 axis) { return From(SN.Quaternion.CreateFromAxisAngle(SN.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad)); }
		public static Quaternion Inverse(Quaternion q) { return From(SN.Quaternion.Inverse(q.N)); }
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return From(SN.Quaternion.Slerp(a.N, b.N, Mathf.Clamp01(t))); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.N * b.N); }
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			SN.Vector3 r = SN.Vector3.Transform(v.N, q.N);
			return new Vector3(r.X, r.Y, r.Z);
		}

		internal Quaternion Normalized() { return From(SN.Quaternion.Normalize(N)); }
		SN.Quaternion N { get { return new SN.Quaternion(x, y, z, w); } }
		static Quaternion From(SN.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
		static float Degrees(float radians) { return (radians / Mathf.Deg2Rad + 360f) % 360f; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) {}
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		/** Rounds half to even, as the engine does. */
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Clamp01(float t) { return t < 0 ? 0 : t > 1 ? 1 : t; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}
}
