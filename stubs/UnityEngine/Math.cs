// Stand-in of the Unity engine (not Unity): vectors, rotations and the math the scripts call.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator *(float f, Vector3 v) { return v * f; }

		internal Numerics.Vector3 ToNumerics() { return new Numerics.Vector3(x, y, z); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		Numerics.Quaternion q;

		public static Quaternion identity { get { return new Quaternion { q = Numerics.Quaternion.Identity }; } }

		/// <summary>The rotation whose forward (z) axis points along forward, with y kept up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero-length direction gives identity here silently; Unity also returns identity
			// but logs that the look rotation viewing vector is zero.
			if (forward.magnitude < 1e-6f) return identity;
			Numerics.Vector3 z = Numerics.Vector3.Normalize(forward.ToNumerics());
			Numerics.Vector3 x = Numerics.Vector3.Cross(Numerics.Vector3.UnitY, z);
			x = x.Length() < 1e-6f ? Numerics.Vector3.UnitX : Numerics.Vector3.Normalize(x);
			Numerics.Vector3 y = Numerics.Vector3.Cross(z, x);
			var basis = new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			return new Quaternion { q = Numerics.Quaternion.CreateFromRotationMatrix(basis) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = Numerics.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)) };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 v)
		{
			Numerics.Vector3 r = Numerics.Vector3.Transform(v.ToNumerics(), rotation.q);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}
}
