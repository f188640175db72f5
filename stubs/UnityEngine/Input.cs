// Stand-in for the game engine's input: keys held, pressed or released, the mouse button and the GUI
// button pressed or released this frame, the text typed into the GUI text field and the pointer's
// position, fed by the host through EngineLoop (PressKey/ReleaseKey, PressMouse/ReleaseMouse,
// PressButton, TypeText, MoveMouse); the frame's presses are cleared at the end of each
// EngineLoop.Step. There is no touch screen.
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
		/// <summary>The text of the GUI button the host pressed this frame.</summary>
		internal static string guiButton;
		/// <summary>The text the host typed into the GUI text field this frame.</summary>
		internal static string guiText;

		/// <summary>Button 0 is the one the host presses.</summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		internal static void PressMouse() {
			mouseDown = true;
		}

		internal static void Press(KeyCode key, bool pressed) {
			(pressed ? down : up).Add(key);
			if (pressed) held.Add(key);
			else held.Remove(key);
		}

		internal static void EndFrame() {
			mouseDown = false;
			mouseUp = false;
			guiButton = null;
			guiText = null;
			down.Clear();
			up.Clear();
		}

		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static bool mouseUp;

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseUp;
		}

		internal static void ReleaseMouse() {
			mouseUp = true;
		}

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount {
			get { return 0; }
		}
	}
}
