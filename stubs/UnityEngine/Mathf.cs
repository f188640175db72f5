// Stand-in for the game engine's float maths; rounding is to even, as the engine's.
using System;

namespace UnityEngine {
	public static class Mathf {
		public static float Clamp01(float value) {
			return value < 0f ? 0f : value > 1f ? 1f : value;
		}

		public static float Min(float a, float b) {
			return a < b ? a : b;
		}

		public static float Max(float a, float b) {
			return a > b ? a : b;
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}

		public static float Round(float f) {
			return (float)Math.Round(f);
		}

		public static int RoundToInt(float f) {
			return (int)Math.Round(f);
		}

		public const float PI = (float)Math.PI;

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}

		/// <summary>t going from 0 up to length and back down, over and over.</summary>
		public static float PingPong(float t, float length) {
			float r = t % (2f * length);
			if (r < 0f) r += 2f * length;
			return length - Math.Abs(r - length);
		}
	}
}
