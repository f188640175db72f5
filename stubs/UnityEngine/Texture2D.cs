// Stand-in for the game engine's 2D texture: a grid of colours, nothing is drawn.
namespace UnityEngine {
	public class Texture2D : Object {
		public readonly int width, height;
		readonly Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) {
			return pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color) {
			pixels[y * width + x] = color;
		}
	}
}
