using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json;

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
					counts = JsonSerializer.Deserialize<Dictionary<string, int>>(json);
					return true;
				} catch (JsonException) {
					return false;
				}
			}

			public override string ToString() {
				return JsonSerializer.Serialize(counts);
			}
		}
	}
}
