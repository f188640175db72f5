// Stand-in for the game engine's input: keys pressed or released this frame, fed by the host
// through EngineLoop.PressKey/ReleaseKey and cleared at the end of each EngineLoop.Step.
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

		internal static void Press(KeyCode key, bool pressed) {
			(pressed ? down : up).Add(key);
		}

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
		}
	}
}
