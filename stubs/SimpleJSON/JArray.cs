// Stand-in for the SimpleJSON library (outside code): a JSON array.
using System.Collections.Generic;

namespace SimpleJSON {
	public class JArray : JObject {
		readonly List<JObject> items = new List<JObject>();

		public override JObject this[int index] {
			get { return items[index]; }
		}

		public override int Count {
			get { return items.Count; }
		}

		public void Add(JObject item) {
			items.Add(item);
		}

		public override string ToString() {
			return "[" + string.Join(",", items) + "]";
		}
	}
}
