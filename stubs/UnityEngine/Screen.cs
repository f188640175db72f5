// Stand-in for the game engine's screen: nothing is drawn. The display is 1280 x 720; the game may
// set a lower resolution to render at. The host sets the display's dots per inch (dpi).
namespace UnityEngine {
	public static class Screen {
		public static int width { get; private set; } = 1280;

		public static int height { get; private set; } = 720;

		/// <summary>Stand-in only: the host may set it; 0 (unknown) until then, as the engine.</summary>
		public static float dpi { get; set; }

		public static Resolution currentResolution {
			get { return new Resolution { width = 1280, height = 720 }; }
		}

		public static bool fullScreen { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
