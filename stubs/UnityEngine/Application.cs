// Stand-in for the game engine's Application: persistentDataPath is the folder named by the
// environment variable GAME_DATA_DIR, else a folder under the system temp dir. Scenes are engine
// assets and are not loaded: LoadLevel and LoadLevelAsync keep the name of the scene asked for.
// The game never runs inside the editor here, so isEditor is false; OpenURL logs the address.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(string name) {
			loadedLevelName = name;
		}

		public static void LoadLevelAsync(string name) {
			loadedLevelName = name;
		}

		/// <summary>
		/// No browser here: the address is written to the log.
		/// </summary>
		public static void OpenURL(string url) {
			Debug.Log("Open URL: " + url);
		}

		public static bool isEditor {
			get { return false; }
		}

		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}
}
