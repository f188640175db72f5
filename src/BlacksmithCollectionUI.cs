using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of the blacksmith's schematics list: its learn button shows for a schematic not learned
/// and its craft button (which opens the craft popup) for a learned one. A click on any button of
/// the row makes it the selected row first.
/// </summary>
public class BlacksmithCollectionUI : MonoBehaviour {
	static readonly List<BlacksmithCollectionUI> rows = new List<BlacksmithCollectionUI>();

	public static BlacksmithCollectionUI SelectedItem;

	public AE.Button bt_learn;
	public AE.Button bt_craft;
	public InventoryItemInfo item { get; private set; }
	int index;

	public static BlacksmithCollectionUI FindByIndex(int index) {
		return rows.Find(r => r.index == index);
	}

	void Awake() {
		rows.Add(this);
		for (int i = 0; i < transform.childCount; i++) {
			AE.Button button = transform.GetChild(i).GetComponent<AE.Button>();
			if (button) button.del_OnClick += () => SelectedItem = this;
		}
		bt_craft.del_OnClick += () => BlacksmithPopupCraft.self.ShowItem(item);
	}

	void OnDestroy() {
		rows.Remove(this);
	}

	/// <summary>Shows the schematic (null: an empty row) at that index of the list.</summary>
	public void SetItem(InventoryItemInfo item, int index) {
		this.item = item;
		this.index = index;
		bt_learn.gameObject.SetActive(item != null && !item.isLearned);
		bt_craft.gameObject.SetActive(item != null && item.isLearned);
	}

	/// <summary>The schematic is learned and the player holds every material its recipe takes.</summary>
	public bool CanCraft {
		get { return item.isLearned && item.items.TrueForAll(SceneBlacksmith.self.HasMaterialForCraft); }
	}

	public bool HasGems {
		get { return AETopMenuGems.self.Gems >= item.costCraft; }
	}
}
