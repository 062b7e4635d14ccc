// Stand-in for the Unity engine: the math types the scripts call, working for real.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);

		public void Normalize ()
		{
			float length = MathF.Sqrt (Dot (this, this));
			this = length > 1e-5f ? this / length : zero;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp (t, 0, 1);

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static implicit operator Color (Vector4 v) => new Color (v.x, v.y, v.z, v.w);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds
	{
		public Vector3 center, extents;
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;

		public static float Abs (float f) => MathF.Abs (f);
		public static float Atan2 (float y, float x) => MathF.Atan2 (y, x);
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max, where Unity's
		/// Mathf.Clamp returns a value without throwing.
		/// </summary>
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
	}

	// Angles in degrees. Euler applies z, then x, then y: +x pitches the nose down, +y turns right.
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		static N.Quaternion ToNumerics (Quaternion q) => new N.Quaternion (q.x, q.y, q.z, q.w);
		static Quaternion FromNumerics (N.Quaternion q) => new Quaternion (q.X, q.Y, q.Z, q.W);
		static float Degrees (double radians) => (float)((radians * 180 / Math.PI % 360 + 360) % 360);

		public static Quaternion Euler (float x, float y, float z)
		{
			float r = MathF.PI / 180;
			return FromNumerics (N.Quaternion.CreateFromYawPitchRoll (y * r, x * r, z * r));
		}

		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);

		public static Quaternion LookRotation (Vector3 forward)
		{
			forward.Normalize ();
			return Euler (-Degrees (Math.Asin (forward.y)), Degrees (Math.Atan2 (forward.x, forward.z)), 0);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => FromNumerics (N.Quaternion.Slerp (ToNumerics (a), ToNumerics (b), Mathf.Clamp (t, 0, 1)));

		public static Quaternion operator * (Quaternion a, Quaternion b) => FromNumerics (ToNumerics (a) * ToNumerics (b));

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			N.Vector3 r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), ToNumerics (q));
			return new Vector3 (r.X, r.Y, r.Z);
		}

		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				return new Vector3 (Degrees (Math.Asin (Math.Clamp (-f.y, -1, 1))), Degrees (Math.Atan2 (f.x, f.z)), Degrees (Math.Atan2 (r.y, u.y)));
			}
		}
	}
}
