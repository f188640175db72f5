/// <summary>
/// An item the player owns. Later issues add the members their files call.
/// </summary>
public class InventoryItemInfo {
}
