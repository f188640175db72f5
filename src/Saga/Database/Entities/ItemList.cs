using System.Collections.Generic;
using SimpleJSON;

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
			JSONArray array = JSON.Parse(json).AsArray;
			for (int i = 0; i < array.Count; i++) {
				Item item = new Item();
				item.Parse(array[i].ToString());
				items.Add(item);
			}
		}

		public override string ToString() {
			return "[" + string.Join(",", items) + "]";
		}
	}
}
