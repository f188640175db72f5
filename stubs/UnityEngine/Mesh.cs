// Stand-in for the game engine's mesh: nothing is drawn; it keeps its second UV set.
namespace UnityEngine {
	public class Mesh : Object {
		public Vector2[] uv2;

		/// <summary>Reorders the mesh data for drawing; there is nothing to draw here.</summary>
		public void Optimize() {
		}
	}
}
