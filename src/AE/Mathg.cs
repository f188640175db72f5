using System;
using System.Globalization;
using UnityEngine;

namespace AE {
	/// <summary>
	/// The game's maths helpers.
	/// </summary>
	public static class Mathg {
		/// <summary>"x,y,z", read back by Vector3FromString.</summary>
		public static string Vector3ToString(Vector3 v) {
			return string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R}", v.x, v.y, v.z);
		}

		public static Vector3 Vector3FromString(string s) {
			string[] parts = s.Split(',');
			return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
		}

		public static float Clamp(float value, float min, float max) {
			return Math.Min(Math.Max(value, min), max);
		}

		/// <summary>
		/// Whether segments AB and CD meet, and where (in x and y; z is left out).
		/// </summary>
		public static bool CheckLinesIntersection(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out Vector2 hit) {
			hit = Vector2.zero;
			float rx = b.x - a.x, ry = b.y - a.y, sx = d.x - c.x, sy = d.y - c.y;
			float cross = rx * sy - ry * sx;
			if (cross == 0f) return false;
			float t = ((c.x - a.x) * sy - (c.y - a.y) * sx) / cross;
			float u = ((c.x - a.x) * ry - (c.y - a.y) * rx) / cross;
			if (t < 0f || t > 1f || u < 0f || u > 1f) return false;
			hit = new Vector2(a.x + t * rx, a.y + t * ry);
			return true;
		}
	}
}
