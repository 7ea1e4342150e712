// Stand-in for the Unity engine's math types: vectors, rotations, colours, Mathf and Random.
using System;
using System.Globalization;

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

		public static Vector2 zero => new Vector2 (0, 0);

		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);

		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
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

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);

		public float magnitude => (float)Math.Sqrt (Dot (this, this));

		public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : zero;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1E-05f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);

		/// <summary>
		/// Equals here is as tolerant as ==, whereas Unity's Equals compares the three components
		/// exactly.
		/// </summary>
		public override bool Equals (object other) => other is Vector3 v && this == v;

		public override int GetHashCode () => (x, y, z).GetHashCode ();

		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		/// <summary>Moves at most maxDistanceDelta towards the target, landing on it exactly.</summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp (t, 0f, 1f);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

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

		/// <summary>
		/// Only a setter here; Unity's eulerAngles can also be read.
		/// </summary>
		public Vector3 eulerAngles {
			set { this = Euler (value.x, value.y, value.z); }
		}

		static Quaternion axis (Vector3 a, float degrees)
		{
			double h = degrees * Math.PI / 360;
			float s = (float)Math.Sin (h);
			return new Quaternion (a.x * s, a.y * s, a.z * s, (float)Math.Cos (h));
		}

		/// <summary>z degrees about z, then x about x, then y about y, as Unity orders them.</summary>
		public static Quaternion Euler (float x, float y, float z) => axis (Vector3.up, y) * axis (Vector3.right, x) * axis (Vector3.forward, z);

		/// <summary>Faces along forward with the world's up kept up.</summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler ((float)(-Math.Asin (f.y) * 180 / Math.PI), (float)(Math.Atan2 (f.x, f.z) * 180 / Math.PI), 0);
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color (0, 0, 0);
		public static Color white => new Color (1, 1, 1);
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

	public static class Mathf
	{
		/// <summary>Moves at most maxDelta towards the target, landing on it exactly.</summary>
		public static float MoveTowards (float current, float target, float maxDelta)
		{
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}

		public static float Clamp (float value, float min, float max) => Math.Min (Math.Max (value, min), max);

		public static int Clamp (int value, int min, int max) => Math.Min (Math.Max (value, min), max);

		public static int Max (int a, int b) => Math.Max (a, b);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed)
		{
			random = new System.Random (seed);
		}

		/// <summary>From min up to but not including max.</summary>
		public static int Range (int min, int max) => max <= min ? min : random.Next (min, max);

		/// <summary>From min to max, both included.</summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}
}
