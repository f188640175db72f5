// Stand-in for the SimpleJSON library (outside code): a JSON object, its keys in insertion order.
using System.Collections.Generic;
using System.Linq;

namespace SimpleJSON {
	public class JSONClass : JObject {
		readonly Dictionary<string, JObject> items = new Dictionary<string, JObject>();

		public override JObject this[string key] {
			get {
				JObject item;
				return items.TryGetValue(key, out item) ? item : null;
			}
		}

		public override int Count {
			get { return items.Count; }
		}

		public void Add(string key, JObject item) {
			items[key] = item;
		}

		public IEnumerator<KeyValuePair<string, JObject>> GetEnumerator() {
			return items.GetEnumerator();
		}

		public override string ToString() {
			return "{" + string.Join(",", items.Select(p => JSONData.Quote(p.Key) + ":" + p.Value)) + "}";
		}
	}
}
