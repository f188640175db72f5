using UnityEngine;

/// <summary>
/// The popup (an AEPopup on the same object) asking to learn a schematic. With every slot taken by
/// a learned schematic the popup for buying slots ("add_schematic_slots") opens instead.
/// </summary>
public class BlacksmithPopupAddSchematic : MonoBehaviour {
	public static BlacksmithPopupAddSchematic self;
	public AEPopup pop;

	void Awake() {
		self = this;
		pop = GetComponent<AEPopup>();
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void ShowItem(InventoryItemInfo item) {
		if (SceneBlacksmith.self.UsedSlotsCount >= SceneBlacksmith.self.SlotsCount) AEPopup.GetPopUpByID("add_schematic_slots").Show();
		else pop.Show();
	}
}
