using UnityEngine;

/// <summary>
/// The game's debug console: every line goes to the engine's log.
/// </summary>
public static class GameConsole {
	public static void Log(string message) {
		Debug.Log(message);
	}

	public static void LogFormat(string format, params object[] args) {
		Debug.LogFormat(format, args);
	}

	public static void LogWarning(string message) {
		Debug.LogWarning(message);
	}

	public static void LogError(string message) {
		Debug.LogError(message);
	}
}
