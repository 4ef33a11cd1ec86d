// Stand-in for the Unity engine: vector and rotation maths, handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 left => new(-1, 0, 0);
		public static Vector3 right => new(1, 0, 0);

		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
		public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;

		public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		const float Degree = MathF.PI / 180;
		readonly N.Quaternion q;

		Quaternion(N.Quaternion q) => this.q = q;

		public static Quaternion identity => new(N.Quaternion.Identity);

		public static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Degree));

		public static Quaternion Euler(Vector3 euler) => new(N.Quaternion.CreateFromYawPitchRoll(euler.y * Degree, euler.x * Degree, euler.z * Degree));

		/// <summary>
		/// Turns +z toward the direction, keeping y up; a zero direction gives the identity.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			// Unity also returns the identity for a zero vector but logs a message about it; this
			// stub returns the identity silently.
			if (forward.x == 0 && forward.y == 0 && forward.z == 0)
				return identity;
			N.Vector3 f = N.Vector3.Normalize(forward);
			return new(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.X, f.Z), -MathF.Asin(f.Y), 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

		public static Quaternion Inverse(Quaternion rotation) => new(N.Quaternion.Inverse(rotation.q));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}
}
