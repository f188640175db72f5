// Stand-in for the game engine's mesh: nothing is drawn; it keeps its vertices, UVs and triangles.
namespace UnityEngine {
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public int[] triangles = new int[0];

		public void Clear() {
			vertices = new Vector3[0];
			uv = new Vector2[0];
			uv2 = new Vector2[0];
			triangles = new int[0];
		}

		/// <summary>Reorders the mesh for the graphics card; there is none here.</summary>
		public void Optimize() {
		}
	}
}
