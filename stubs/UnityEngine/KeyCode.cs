// Stand-in for the game engine's key codes (the keys the code names).
namespace UnityEngine {
	public enum KeyCode {
		None = 0,
		A = 97,
		D = 100,
		S = 115,
		W = 119
	}
}
