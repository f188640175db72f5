// Stand-in for the game engine's rectangle.
namespace UnityEngine {
	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 position {
			get { return new Vector2(x, y); }
			set { x = value.x; y = value.y; }
		}

		/// <summary>
		/// Unlike Unity's Rect, this size cannot be set.
		/// </summary>
		public Vector2 size {
			get { return new Vector2(width, height); }
		}

		public Vector2 center {
			get { return new Vector2(x + width / 2f, y + height / 2f); }
		}
	}
}
