using UnityEngine;

/// <summary>
/// The popup telling a temple effect was applied (such as the squad healed): its title, name,
/// description and icon; Popup is its AEPopup, on the same object.
/// </summary>
public class TemplePopupEffectApplied : MonoBehaviour {
	public static TemplePopupEffectApplied self;
	public TMPro.TextMeshPro lb_top, lb_name, lb_desc;
	public tk2dBaseSprite icon;

	public AEPopup Popup { get; private set; }

	void Awake() {
		self = this;
		Popup = GetComponent<AEPopup>();
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void Show(string top, string name, string desc, string iconSprite) {
		lb_top.text = top;
		lb_name.text = name;
		lb_desc.text = desc;
		icon.SetSprite(iconSprite);
		Popup.Show();
	}
}
