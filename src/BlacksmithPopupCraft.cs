using UnityEngine;

/// <summary>
/// The popup (an AEPopup on the same object) asking to craft a schematic, CraftItem.
/// </summary>
public class BlacksmithPopupCraft : MonoBehaviour {
	public static BlacksmithPopupCraft self;
	public AEPopup pop;
	public InventoryItemInfo CraftItem;

	void Awake() {
		self = this;
		pop = GetComponent<AEPopup>();
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void ShowItem(InventoryItemInfo item) {
		CraftItem = item;
		pop.Show();
	}
}
