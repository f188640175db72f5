// Stand-in for the game engine's 2D box collider: there is no physics; it keeps its size and offset.
namespace UnityEngine {
	public class BoxCollider2D : Component {
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;
	}
}
