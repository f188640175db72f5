using UnityEngine;

/// <summary>
/// The "you got an item" popup (an AEPopup on the same object), showing item.
/// </summary>
public class AEItemReceivedPopup : MonoBehaviour {
	public static AEItemReceivedPopup self;
	public InventoryItemInfo item;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public static void ShowItem(InventoryItemInfo item) {
		self.item = item;
		self.GetComponent<AEPopup>().Show();
	}
}
