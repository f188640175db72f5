using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Saga.Database.Entities {
	/// <summary>
	/// The item table, read from and written as a JSON array of items.
	/// </summary>
	public class ItemList {
		readonly List<Item> items = new List<Item>();

		public int Count {
			get { return items.Count; }
		}

		public void Parse(string json) {
			items.Clear();
			foreach (JsonNode node in JsonNode.Parse(json).AsArray()) {
				Item item = new Item();
				item.Parse(node.ToJsonString());
				items.Add(item);
			}
		}

		public override string ToString() {
			return "[" + string.Join(",", items) + "]";
		}
	}
}
