// Stand-in for the game engine's immediate-mode GUI: nothing is drawn and no GUI event comes, so a
// button is never pressed and a text field keeps its text.
namespace UnityEngine {
	public static class GUI {
		public static void Box(Rect position, string text) {
		}

		public static bool Button(Rect position, string text) {
			return false;
		}

		public static GUISkin skin = new GUISkin();

		public static string TextField(Rect position, string text) {
			return text;
		}

		public static void Label(Rect position, string text) {
		}
	}
}
