/// <summary>
/// An item the player owns: its id, texts and icon. Later issues add the members their files call.
/// </summary>
public class InventoryItemInfo {
	public string Id;
	public string name;
	public string description;
	public string icon;
}
