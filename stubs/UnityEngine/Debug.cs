// Stand-in for the game engine's log: writes each message as a line to standard output.
namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			System.Console.WriteLine(message);
		}

		public static void LogFormat(string format, params object[] args) {
			Log(string.Format(format, args));
		}

		public static void LogWarning(object message) {
			System.Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			System.Console.WriteLine("Error: " + message);
		}

		public static void LogErrorFormat(string format, params object[] args) {
			LogError(string.Format(format, args));
		}

		/// <summary>Nothing is drawn here.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}
	}
}
