// Stand-in for the SimpleJSON library (outside code): a JSON array.
using System.Collections.Generic;

namespace SimpleJSON {
	public class JSONArray : JSONNode {
		readonly List<JSONNode> items = new List<JSONNode>();

		public override JSONNode this[int index] {
			get { return items[index]; }
		}

		public override int Count {
			get { return items.Count; }
		}

		public void Add(JSONNode item) {
			items.Add(item);
		}

		public override string ToString() {
			return "[" + string.Join(",", items) + "]";
		}
	}
}
