// Stand-in for the game engine's mesh filter: the mesh a renderer draws.
namespace UnityEngine {
	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}
}
