// Stand-in for the Unity engine, written for these scripts: vectors, rotations, colours and random numbers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		/// <summary>
		/// Exact float comparison here, unlike Unity, whose == also counts vectors less than 1e-5
		/// apart as equal.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override bool Equals (object other) { return other is Vector2 v && this == v; }
		public override int GetHashCode () { return HashCode.Combine (x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	// A rotation about z, the only axis these scripts turn
	public struct Quaternion
	{
		float degrees;

		public static Quaternion identity { get { return new Quaternion (); } }

		// Angles in radians
		public static Quaternion EulerAngles (float x, float y, float z)
		{
			// Only z is kept in this stub and x and y are ignored, unlike Unity, which builds the
			// rotation from all three axes.
			return new Quaternion { degrees = z * 180.0f / Mathf.PI };
		}

		// Degrees in [0, 360)
		public Vector3 eulerAngles {
			get {
				float z = degrees % 360.0f;
				z = z < 0.0f ? z + 360.0f : z;
				return new Vector3 (0, 0, z >= 360.0f ? 0.0f : z);
			}
		}

		internal static Quaternion inverse (Quaternion q) { return new Quaternion { degrees = -q.degrees }; }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion { degrees = a.degrees + b.degrees }; }

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			double r = q.degrees * Math.PI / 180.0;
			return new Vector3 ((float)(v.x * Math.Cos (r) - v.y * Math.Sin (r)), (float)(v.x * Math.Sin (r) + v.y * Math.Cos (r)), v.z);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Atan (float f) { return (float)Math.Atan (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }

		// t is clamped to [0, 1]
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0.0f, 1.0f);
		}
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

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// Draws from a fixed seed, so every run is the same
	public static class Random
	{
		internal static System.Random generator = new System.Random (1);

		// Both ends included
		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}

		// max excluded
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}
	}
}
