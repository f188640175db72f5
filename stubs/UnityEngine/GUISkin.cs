// Stand-in for the game engine's GUI skin: the styles of the GUI controls (the one the code uses).
namespace UnityEngine {
	public class GUISkin {
		public GUIStyle button = new GUIStyle();
	}
}
