// Stand-in for the game engine's sprite renderer: nothing is drawn; it keeps its colour and sprite.
namespace UnityEngine {
	public class SpriteRenderer : Component {
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Sprite sprite;
	}
}
