// Stand-in for the game engine's screen: nothing is drawn; it reports a 1280 x 720 screen.
namespace UnityEngine {
	public static class Screen {
		public static int width {
			get { return 1280; }
		}

		public static int height {
			get { return 720; }
		}
	}
}
