// Stand-in for the game engine's immediate-mode GUI: nothing is drawn and no GUI event comes, so a
// button is never pressed.
namespace UnityEngine {
	public static class GUI {
		public static void Box(Rect position, string text) {
		}

		public static bool Button(Rect position, string text) {
			return false;
		}

		public static void Label(Rect position, string text) {
		}
	}
}
