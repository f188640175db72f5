using System.Collections.Generic;

/// <summary>
/// A list of the player's items.
/// </summary>
public class InventoryItemInfoList : List<InventoryItemInfo> {
}
