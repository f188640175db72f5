using System.IO;
using UnityEngine;

namespace Saga {
	/// <summary>
	/// Named files in the persistent data folder. Binary and text files are both kept as UTF-8.
	/// </summary>
	public static class UnityFile {
		/// <summary>
		/// The file's text, or null when it does not exist.
		/// </summary>
		public static string ReadFile(string fileName, bool binary) {
			string path = Path.Combine(Application.persistentDataPath, fileName);
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		public static void SaveFile(string fileName, string text, bool binary) {
			File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), text);
		}
	}
}
