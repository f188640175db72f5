// Stand-in for the game engine's Resources: a data asset is read from Resources/<path>.json beside
// the program, its fields from the JSON object; a prefab is the GameObject the host put under its
// path (EngineLoop.PutPrefab); other assets (art) are not there: null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Resources {
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static T Load<T>(string path) where T : Object {
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab as T;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			T asset = (T)JsonSerializer.Deserialize(File.ReadAllText(file), typeof(T), new JsonSerializerOptions { IncludeFields = true });
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
