// Stand-in for the game engine's RGBA colour.
namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		public static Color clear {
			get { return new Color(0f, 0f, 0f, 0f); }
		}

		public static Color Lerp(Color from, Color to, float t) {
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public override string ToString() {
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}

		public static Color red {
			get { return new Color(1f, 0f, 0f, 1f); }
		}

		public static Color green {
			get { return new Color(0f, 1f, 0f, 1f); }
		}

		public static Color operator *(float d, Color c) {
			return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		}
	}
}
