using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item's place in the vault's list, by index; the one auto-selected is Selected.
/// </summary>
public class VaultItemUI : MonoBehaviour {
	static readonly List<VaultItemUI> shown = new List<VaultItemUI>();

	public static VaultItemUI Selected;

	public int index;

	void OnEnable() {
		shown.Add(this);
	}

	void OnDisable() {
		shown.Remove(this);
	}

	/// <summary>The shown item at that index, or null.</summary>
	public static VaultItemUI FindByIndex(int index) {
		return shown.Find(i => i.index == index);
	}

	public void AutoSelect() {
		Selected = this;
	}
}
