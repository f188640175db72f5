/// <summary>
/// An item the player owns: its id, texts and icon.
/// </summary>
public class InventoryItemInfo {
	public string Id;
	public string name;
	public string description;
	public string icon;

	/// <summary>The kind of item (a schematic's or a crafted item's id) and how many are held.</summary>
	public string itemID;
	public int itemCount;

	/// <summary>A schematic: whether it is learned, what crafting costs in gems and the materials
	/// its recipe takes (items, each needing ccount).</summary>
	public bool isLearned;
	public int costCraft;
	public InventoryItemInfoList items;
	public int ccount;
}
