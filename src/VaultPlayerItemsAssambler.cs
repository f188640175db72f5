using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the player's items in the vault's inventory slots, marking the equipped ones: the
/// latest woken is self.
/// </summary>
public class VaultPlayerItemsAssambler : MonoBehaviour {
	public static VaultPlayerItemsAssambler self;

	public int inventorySlotsCount;
	public InventoryItemInfoList AllItems = new InventoryItemInfoList();
	public List<string> equippedItemIds = new List<string>();

	void Awake() {
		self = this;
	}

	public void SetItems(InventoryItemInfoList items, int slotsCount, List<string> equipped) {
		AllItems = items;
		inventorySlotsCount = slotsCount;
		equippedItemIds = equipped;
	}
}
