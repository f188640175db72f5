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
	}
}
