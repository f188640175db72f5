using UnityEngine;

/// <summary>
/// The player's profile popup (an AEPopup on the same object).
/// </summary>
public class PlayerProfilePopup : MonoBehaviour {
	public static PlayerProfilePopup self;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void Show() {
		GetComponent<AEPopup>().Show();
	}
}
