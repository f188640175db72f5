// Stand-in for the game engine's immediate-mode GUI: nothing is drawn; EngineLoop sends OnGUI each
// frame, a button is pressed in the frame in which the host pressed it by its text
// (EngineLoop.PressButton), and a text field keeps its text until the host types one into it
// (EngineLoop.TypeText).
namespace UnityEngine {
	public static class GUI {
		public static void Box(Rect position, string text) {
		}

		public static bool Button(Rect position, string text) {
			return text == Input.guiButton;
		}

		public static GUISkin skin = new GUISkin();

		public static string TextField(Rect position, string text) {
			return Input.guiText ?? text;
		}

		public static void Label(Rect position, string text) {
		}
	}
}
