// Stand-in for the Unity engine's value types and maths helpers: Vector2, Vector3, Quaternion,
// Color, Rect, Mathf and Random.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static float Distance (Vector2 a, Vector2 b) {
			float dx = a.x - b.x, dy = a.y - b.y;
			return (float)System.Math.Sqrt (dx * dx + dy * dy);
		}

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }

		// The inverse of Scale; an axis scaled by 0 comes back as 0.
		internal static Vector3 Unscale (Vector3 a, Vector3 b) {
			return new Vector3 (b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public override string ToString () { return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ")"; }
	}

	/// <summary>
	/// Rotation is kept but never applied: the stand-in engine has no rotation.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (float x, float y, float z) {
			Quaternion q = new Quaternion ();
			q.eulerAngles = new Vector3 (x, y, z);
			return q;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color blue { get { return new Color (0, 0, 1, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Round (float f) { return (float)System.Math.Round (f); }
	}

	public static class Random {
		static System.Random generator = new System.Random ();

		public static int seed {
			set { generator = new System.Random (value); }
		}

		/// <summary>
		/// An int from min up to but not including max.
		/// </summary>
		public static int Range (int min, int max) { return max <= min ? min : generator.Next (min, max); }

		/// <summary>
		/// A float from min to max, both included.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)generator.NextDouble () * (max - min); }
	}
}
