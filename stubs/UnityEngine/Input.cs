// Stand-in for the game engine's input: keys pressed or released and the mouse button pressed
// this frame, fed by the host through EngineLoop.PressKey/ReleaseKey/PressMouse and cleared at the
// end of each EngineLoop.Step.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return up.Contains(key);
		}

		static bool mouseDown;

		/// <summary>Button 0 is the one the host presses.</summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		internal static void PressMouse() {
			mouseDown = true;
		}

		internal static void Press(KeyCode key, bool pressed) {
			(pressed ? down : up).Add(key);
		}

		internal static void EndFrame() {
			mouseDown = false;
			down.Clear();
			up.Clear();
		}
	}
}
