// Stand-in for the game engine's PlayerPrefs: a key-value store kept as one JSON file,
// playerprefs.json, in Application.persistentDataPath; every change is written at once.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>
	/// Parses whatever string is stored, so a number set with SetString reads here; Unity keeps int
	/// and string entries apart and returns the default.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values {
			get {
				string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (path != loadedFrom) {
					loadedFrom = path;
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			Values[key] = value ?? string.Empty;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}

		public static void DeleteKey(string key) {
			if (Values.Remove(key)) Save();
		}

		public static void Save() {
			string json = JsonSerializer.Serialize(Values);
			File.WriteAllText(loadedFrom, json);
		}
	}
}
