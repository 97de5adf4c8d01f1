// Stand-in for the Unity engine's maths types (UnityEngine), not the engine: only the members the game calls.
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y); } }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return N.Length(); } }
		public Vector3 normalized { get { return Normalize(this); } }
		public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>Rotations as Unity has them: Euler angles in degrees, applied Z, then X, then Y.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		internal Quaternion(Num.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
		// An unset quaternion (all zero) counts as no rotation.
		internal Num.Quaternion N { get { return x == 0 && y == 0 && z == 0 && w == 0 ? Num.Quaternion.Identity : Num.Quaternion.Normalize(new Num.Quaternion(x, y, z, w)); } }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			const float r = Mathf.PI / 180f;
			return new Quaternion(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.UnitY, y * r)
				* Num.Quaternion.CreateFromAxisAngle(Num.Vector3.UnitX, x * r)
				* Num.Quaternion.CreateFromAxisAngle(Num.Vector3.UnitZ, z * r));
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(Num.Quaternion.Inverse(q.N)); }

		/// <summary>Faces forward with no roll.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler(-Mathf.Asin(f.y) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
		}

		/// <summary>Angles in 0..360, read back in Unity's order.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				return new Vector3(Wrap(-Mathf.Asin(Mathf.Clamp(f.y, -1, 1))), Wrap(Mathf.Atan2(f.x, f.z)), Wrap(Mathf.Atan2(r.y, u.y)));
			}
		}
		static float Wrap(float rad) { float d = rad * Mathf.Rad2Deg % 360f; return d < 0 ? d + 360f : d; }

		/// <summary>
		/// Both factors go through N first, so each is normalized and an all-zero one counts as
		/// identity; Unity multiplies the raw components as they are.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.N * b.N); }
		/// <summary>
		/// The rotation is normalized before it turns the vector here; Unity applies the raw
		/// components, so a non-unit quaternion also scales the result there.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(Num.Vector3.Transform(v.N, q.N)); }
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Rad2Deg = 180f / PI;
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Cos(float f) { return (float)System.Math.Cos(f); }
		public static float Asin(float f) { return (float)System.Math.Asin(f); }
		public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>Whole numbers from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
