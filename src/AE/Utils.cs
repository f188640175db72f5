using UnityEngine;

namespace AE {
	/// <summary>
	/// The game's helpers.
	/// </summary>
	public static class Utils {
		public static void print(string message) {
			Debug.Log(message);
		}
	}
}
