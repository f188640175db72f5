using UnityEngine;

/// <summary>
/// Flags gear the player has just got as new: the item ids, kept in PlayerPrefs ("new_equipment",
/// comma-separated).
/// </summary>
public class NewEquipmentManager {
	public static readonly NewEquipmentManager Instance = new NewEquipmentManager();

	public void AddEqupimentItems(InventoryItemInfo item) {
		string ids = PlayerPrefs.GetString("new_equipment");
		PlayerPrefs.SetString("new_equipment", ids.Length == 0 ? item.Id : ids + "," + item.Id);
	}
}
