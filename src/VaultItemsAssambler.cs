using UnityEngine;

/// <summary>
/// Lays out the vault's items in its slots: the latest woken is self.
/// </summary>
public class VaultItemsAssambler : MonoBehaviour {
	public static VaultItemsAssambler self;

	public int SlotsCount;
	public InventoryItemInfoList AllItems = new InventoryItemInfoList();

	void Awake() {
		self = this;
	}

	public void SetItems(InventoryItemInfoList items, int slotsCount) {
		AllItems = items;
		SlotsCount = slotsCount;
	}
}
