// A plain stand-in for the Unity engine (not the engine): vectors, rotations and numbers, with the
// quaternion math handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n => new N.Vector3(x, y, z);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.n * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
		/// <summary>
		/// Prints with no space after the commas, where Unity writes "(x, y, z)".
		/// </summary>
		public override string ToString() => FormattableString.Invariant($"({x:0.00},{y:0.00},{z:0.00})");
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, a.q));

		// Z about Z, then X about X, then Y about Y.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * new Vector3(0, 1, 0);
				return new Vector3(Angle(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Angle(MathF.Atan2(f.x, f.z)), Angle(MathF.Atan2(r.y, u.y)));
			}
		}

		static float Angle(float radians) => ((radians * Mathf.Rad2Deg) % 360 + 360) % 360;

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			N.Vector3 z = N.Vector3.Normalize(forward.n), x = N.Vector3.Normalize(N.Vector3.Cross(up.n, z));
			// Also returns identity when forward is parallel to up, unlike Unity, which then still
			// turns to face forward.
			if (float.IsNaN(x.X) || float.IsNaN(z.X)) return identity;
			N.Vector3 y = N.Vector3.Cross(z, x);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
		internal Quaternion inverse => new Quaternion(N.Quaternion.Inverse(q));
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	// Only the 2D part that GUI.matrix needs.
	public struct Matrix4x4
	{
		internal N.Matrix3x2 m;
		internal static Matrix4x4 identity => new Matrix4x4 { m = N.Matrix3x2.Identity };
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Ceil(float f) => MathF.Ceiling(f);
		public static float Abs(float f) => MathF.Abs(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

		// The short way round, e.g. from 350 to 10 through 0.
		public static float LerpAngle(float a, float b, float t)
		{
			float d = ((b - a) % 360 + 540) % 360 - 180;
			return a + d * Clamp(t, 0, 1);
		}
	}
}
