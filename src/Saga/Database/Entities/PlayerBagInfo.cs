using System;
using System.Collections.Generic;
using System.ComponentModel;
using SimpleJSON;

namespace Saga.Database.Entities {
	/// <summary>
	/// A player's inventory document: how many of each item (by item id) the player has.
	/// </summary>
	public class PlayerBagInfo : DbBase {
		[Db("items")]
		public ItemCounts items { get; set; } = new ItemCounts();

		/// <summary>
		/// Item id to count, read from and written as a JSON object.
		/// </summary>
		[TypeConverter(typeof(JSONClassConverter<ItemCounts>))]
		public class ItemCounts : DbBase {
			Dictionary<string, int> counts = new Dictionary<string, int>();

			/// <summary>
			/// Adds to the count the player has of the item.
			/// </summary>
			public void AddItem(string itemId, int count) {
				int had;
				counts.TryGetValue(itemId, out had);
				counts[itemId] = had + count;
			}

			public override bool Parse(string json) {
				try {
					counts = (Dictionary<string, int>)FromNode(JSON.Parse(json), typeof(Dictionary<string, int>));
					return true;
				} catch (Exception) {
					return false;
				}
			}

			public override string ToString() {
				return ToNode(counts).ToString();
			}
		}
	}
}
