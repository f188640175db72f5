using UnityEngine;

/// <summary>
/// One equipment cell of a unit row: it holds the item worn there and the cell's place among all
/// the list's cells.
/// </summary>
public class AEUnitInfoListSlotUI : MonoBehaviour {
	public EquippmentInfo item;
	public int slotIndex;

	public void SetItem(EquippmentInfo item, int slotIndex) {
		this.item = item;
		this.slotIndex = slotIndex;
	}
}
