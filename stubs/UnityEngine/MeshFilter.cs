// Stand-in for the game engine's mesh filter: it holds the mesh its renderer draws.
namespace UnityEngine {
	public class MeshFilter : Component {
		public Mesh sharedMesh = new Mesh();
	}
}
