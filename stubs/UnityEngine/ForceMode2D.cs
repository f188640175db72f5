// Stand-in for the game engine's 2D force modes (the one the code names).
namespace UnityEngine {
	public enum ForceMode2D {
		Impulse = 1
	}
}
