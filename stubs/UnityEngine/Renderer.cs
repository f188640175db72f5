// Stand-in for the game engine's renderer: nothing is drawn; it keeps its world bounds and
// material.
namespace UnityEngine {
	public class Renderer : Component {
		public Bounds bounds;
		public Material material;
	}
}
