// Stand-in for the game engine's random numbers (one shared generator).
using System;

namespace UnityEngine {
	public static class Random {
		static readonly System.Random generator = new System.Random();

		/// <summary>A number from 0 to 1.</summary>
		public static float value {
			get { return (float)generator.NextDouble(); }
		}

		/// <summary>A number from min to max.</summary>
		public static float Range(float min, float max) {
			return min + value * (max - min);
		}

		/// <summary>A point inside the circle of radius 1.</summary>
		public static Vector2 insideUnitCircle {
			get {
				Vector2 p;
				do p = new Vector2(value * 2f - 1f, value * 2f - 1f); while (p.x * p.x + p.y * p.y > 1f);
				return p;
			}
		}

		/// <summary>A point inside the sphere of radius 1.</summary>
		public static Vector3 insideUnitSphere {
			get {
				Vector3 p;
				do p = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f); while (p.x * p.x + p.y * p.y + p.z * p.z > 1f);
				return p;
			}
		}

		/// <summary>A point on the sphere of radius 1.</summary>
		public static Vector3 onUnitSphere {
			get {
				Vector3 p;
				float length;
				do {
					p = insideUnitSphere;
					length = (float)Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z);
				} while (length < 1e-4f);
				return p * (1f / length);
			}
		}

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}
}
