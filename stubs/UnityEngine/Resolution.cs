// Stand-in for the game engine's screen resolution.
namespace UnityEngine {
	public struct Resolution {
		public int width, height;
	}
}
