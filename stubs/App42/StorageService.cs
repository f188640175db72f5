// Stand-in for the App42 cloud SDK (outside code): the storage service, answered from the
// in-process DocumentStore. Each call answers once, at once, on the caller's thread: OnSuccess
// with the answer, or OnException when nothing is found.
using System;
using System.Linq;
using System.Text.Json;

namespace com.shephertz.app42.paas.sdk.csharp.storage {
	public class StorageService {
		internal StorageService() {
		}

		public void FindDocumentById(string dbName, string collectionName, string docId, App42CallBack callBack) {
			Answer(callBack, () => DocumentStore.Find(dbName, collectionName, doc => doc.docId == docId));
		}

		/// <summary>
		/// The documents whose top-level key holds the value (compared as text).
		/// </summary>
		public void FindDocumentByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack) {
			Answer(callBack, () => DocumentStore.Find(dbName, collectionName, doc => value != null && DocumentStore.Value(doc, key) == value));
		}

		/// <summary>
		/// Replaces the document's JSON and answers with the updated document.
		/// </summary>
		public void UpdateDocumentByDocId(string dbName, string collectionName, string docId, string json, App42CallBack callBack) {
			Answer(callBack, () => {
				Storage.JSONDocument doc = DocumentStore.Collection(dbName, collectionName).FirstOrDefault(d => d.docId == docId);
				if (doc == null) throw new Exception("Document " + docId + " not found");
				doc.jsonDoc = json;
				doc.updatedAt = DateTime.UtcNow.ToString("o");
				return DocumentStore.Find(dbName, collectionName, d => d == doc);
			});
		}

		public void FindAllDocumentsCount(string dbName, string collectionName, App42CallBack callBack) {
			Answer(callBack, () => new App42Response { totalRecords = DocumentStore.Collection(dbName, collectionName).Count });
		}

		public void FindAllDocuments(string dbName, string collectionName, App42CallBack callBack) {
			Answer(callBack, () => DocumentStore.Find(dbName, collectionName, doc => true));
		}

		/// <summary>
		/// One page: at most max documents from offset, in the collection's order.
		/// </summary>
		public void FindAllDocuments(string dbName, string collectionName, int max, int offset, App42CallBack callBack) {
			Answer(callBack, () => {
				var page = DocumentStore.Collection(dbName, collectionName).Skip(offset).Take(max).ToList();
				return DocumentStore.Find(dbName, collectionName, page.Contains);
			});
		}

		/// <summary>
		/// One document per collection of the database, holding its name.
		/// </summary>
		public void FindAllCollections(string dbName, App42CallBack callBack) {
			Answer(callBack, () => {
				Storage storage = new Storage();
				foreach (string name in DocumentStore.Database(dbName).Keys) {
					storage.jsonDocList.Add(new Storage.JSONDocument { jsonDoc = "{\"name\":" + JsonSerializer.Serialize(name) + "}" });
				}
				return storage;
			});
		}

		static void Answer(App42CallBack callBack, Func<App42Response> request) {
			App42Response response;
			try {
				response = request();
			} catch (Exception e) {
				callBack.OnException(e);
				return;
			}
			callBack.OnSuccess(response);
		}
	}
}
