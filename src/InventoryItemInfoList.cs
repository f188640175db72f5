using System.Collections.Generic;

/// <summary>
/// A list of the player's items.
/// </summary>
public class InventoryItemInfoList : List<InventoryItemInfo> {
	/// <summary>
	/// The items by id, as a report names them.
	/// </summary>
	public List<string> ToItemRefList() {
		return ConvertAll(item => item.Id);
	}
}
