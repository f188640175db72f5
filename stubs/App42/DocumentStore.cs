// Stand-in for the App42 cloud (outside server): the documents of every database, kept in memory.
// Each file data/<database>/<collection>.json seeds a collection: a JSON object mapping each
// document id to its document. The files are copied beside the stub assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace com.shephertz.app42.paas.sdk.csharp.storage {
	public static class DocumentStore {
		static Dictionary<string, Dictionary<string, List<Storage.JSONDocument>>> databases;

		/// <summary>
		/// Stand-in only: forgets every change and reloads the seed files (tests start from them).
		/// </summary>
		public static void Reseed() {
			databases = new Dictionary<string, Dictionary<string, List<Storage.JSONDocument>>>();
			string data = Path.Combine(Path.GetDirectoryName(typeof(DocumentStore).Assembly.Location), "App42", "data");
			string now = DateTime.UtcNow.ToString("o");
			foreach (string folder in Directory.GetDirectories(data).OrderBy(f => f)) {
				Dictionary<string, List<Storage.JSONDocument>> collections = new Dictionary<string, List<Storage.JSONDocument>>();
				databases[Path.GetFileName(folder)] = collections;
				foreach (string file in Directory.GetFiles(folder, "*.json").OrderBy(f => f)) {
					List<Storage.JSONDocument> documents = new List<Storage.JSONDocument>();
					collections[Path.GetFileNameWithoutExtension(file)] = documents;
					foreach (KeyValuePair<string, JsonNode> doc in JsonNode.Parse(File.ReadAllText(file)).AsObject()) {
						documents.Add(new Storage.JSONDocument { docId = doc.Key, jsonDoc = doc.Value.ToJsonString(), createdAt = now, updatedAt = now });
					}
				}
			}
		}

		internal static Dictionary<string, List<Storage.JSONDocument>> Database(string db) {
			if (databases == null) Reseed();
			Dictionary<string, List<Storage.JSONDocument>> collections;
			if (!databases.TryGetValue(db ?? "", out collections)) throw new Exception("Database " + db + " not found");
			return collections;
		}

		internal static List<Storage.JSONDocument> Collection(string db, string collection) {
			List<Storage.JSONDocument> documents;
			if (!Database(db).TryGetValue(collection ?? "", out documents)) throw new Exception("Collection " + collection + " not found");
			return documents;
		}

		/// <summary>
		/// Stand-in only: stores a new document (the game server stand-in's new players).
		/// </summary>
		internal static void Add(string db, string collection, string docId, JsonNode doc) {
			string now = DateTime.UtcNow.ToString("o");
			Collection(db, collection).Add(new Storage.JSONDocument { docId = docId, jsonDoc = doc.ToJsonString(), createdAt = now, updatedAt = now });
		}

		/// <summary>
		/// The documents that match, copied, as one answer; none is an error, as in the cloud.
		/// </summary>
		internal static Storage Find(string db, string collection, Predicate<Storage.JSONDocument> match) {
			Storage storage = new Storage { collectionName = collection };
			foreach (Storage.JSONDocument doc in Collection(db, collection)) {
				if (match(doc)) storage.jsonDocList.Add(doc.Copy());
			}
			if (storage.jsonDocList.Count == 0) throw new Exception("No document found in " + collection);
			return storage;
		}

		/// <summary>
		/// A top-level value of a document as text (strings unquoted), or null when absent.
		/// </summary>
		internal static string Value(Storage.JSONDocument doc, string key) {
			JsonNode node = JsonNode.Parse(doc.jsonDoc)[key];
			if (node == null) return null;
			return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
		}
	}
}
