using UnityEngine;

/// <summary>
/// The game's debug console: every line goes to the engine's log.
/// </summary>
public static class GameConsole {
	public static void Log(string message) {
		Debug.Log(message);
	}

	public static void LogWarning(string message) {
		Debug.LogWarning(message);
	}

	public static void LogError(string message) {
		Debug.LogError(message);
	}

	public static void LogFormat(string format, params object[] args) {
		Log(string.Format(format, args));
	}

	public static void LogWarningFormat(string format, params object[] args) {
		LogWarning(string.Format(format, args));
	}

	public static void LogErrorFormat(string format, params object[] args) {
		LogError(string.Format(format, args));
	}

	/// <summary>
	/// A line of the console's own output, as a command's answer.
	/// </summary>
	public static void WriteLine(string line) {
		Debug.Log(line);
	}
}
