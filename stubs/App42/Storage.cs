// Stand-in for the App42 cloud SDK (outside code): the answer of a storage call, the documents
// found in a collection (or, for a collection listing, one document per collection).
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.storage {
	public class Storage : App42Response {
		internal string collectionName;
		public IList<JSONDocument> jsonDocList = new List<JSONDocument>();

		public string GetCollectionName() {
			return collectionName;
		}

		public IList<JSONDocument> GetJsonDocList() {
			return jsonDocList;
		}

		/// <summary>
		/// A stored JSON document with its id and its ISO creation and update times.
		/// </summary>
		public class JSONDocument {
			public string docId;
			public string jsonDoc;
			public string createdAt;
			public string updatedAt;

			public string GetJsonDoc() {
				return jsonDoc;
			}

			public string GetCreatedAt() {
				return createdAt;
			}

			public string GetUpdatedAt() {
				return updatedAt;
			}

			internal JSONDocument Copy() {
				return (JSONDocument)MemberwiseClone();
			}
		}
	}
}
