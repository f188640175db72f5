// Stand-in for the game engine's 2D vector; it converts to and from Vector3 (z dropped or 0).
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0f, 0f); }
		}

		public static Vector2 left {
			get { return new Vector2(-1f, 0f); }
		}

		public static Vector2 right {
			get { return new Vector2(1f, 0f); }
		}

		public Vector2 normalized {
			get {
				float length = (float)Math.Sqrt(x * x + y * y);
				return length > 0f ? new Vector2(x / length, y / length) : new Vector2(0f, 0f);
			}
		}

		public static Vector2 operator *(Vector2 a, float d) {
			return new Vector2(a.x * d, a.y * d);
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		/// <summary>The point a fraction t (clamped to 0..1) of the way from a to b.</summary>
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public override string ToString() {
			return string.Format("({0:F1}, {1:F1})", x, y);
		}

		public static Vector2 one {
			get { return new Vector2(1f, 1f); }
		}

		public static Vector2 Scale(Vector2 a, Vector2 b) {
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		/// <summary>The angle between the two directions in degrees, from 0 to 180.</summary>
		public static float Angle(Vector2 from, Vector2 to) {
			double d = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (d == 0) return 0f;
			return (float)(Math.Acos(Math.Max(-1.0, Math.Min(1.0, (from.x * to.x + from.y * to.y) / d))) * 180.0 / Math.PI);
		}
	}
}
