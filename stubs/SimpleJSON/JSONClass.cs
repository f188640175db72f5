// Stand-in for the SimpleJSON library (outside code): a JSON object, its keys in insertion order.
using System.Collections.Generic;
using System.Linq;

namespace SimpleJSON {
	public class JSONClass : JSONNode {
		readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

		public override JSONNode this[string key] {
			get {
				JSONNode item;
				// A missing key gives null here, while SimpleJSON gives a lazy-creator node
				// instead.
				return items.TryGetValue(key, out item) ? item : null;
			}
		}

		public override int Count {
			get { return items.Count; }
		}

		public void Add(string key, JSONNode item) {
			items[key] = item;
		}

		public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() {
			return items.GetEnumerator();
		}

		public override string ToString() {
			return "{" + string.Join(",", items.Select(p => JSONData.Quote(p.Key) + ":" + p.Value)) + "}";
		}
	}
}
