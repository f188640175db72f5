// Stand-in for the game engine's 3D force modes (the one the code names).
namespace UnityEngine {
	public enum ForceMode {
		VelocityChange = 2
	}
}
