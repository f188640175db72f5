using UnityEngine;

/// <summary>
/// The popup (an AEPopup on the same object) asking to scrap a schematic.
/// </summary>
public class BlacksmithPopupRemoveSchematic : MonoBehaviour {
	public static BlacksmithPopupRemoveSchematic self;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void ShowItem(InventoryItemInfo item) {
		GetComponent<AEPopup>().Show();
	}
}
