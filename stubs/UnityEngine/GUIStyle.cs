// Stand-in for the game engine's GUI style: nothing is drawn; it keeps its font size.
namespace UnityEngine {
	public class GUIStyle {
		public int fontSize;
	}
}
