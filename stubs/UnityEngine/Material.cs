// Stand-in for the game engine's material: nothing is drawn; it keeps its main texture.
namespace UnityEngine {
	public class Material : Object {
		public Texture2D mainTexture;
	}
}
