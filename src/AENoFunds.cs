using UnityEngine;

/// <summary>
/// The "not enough funds" popup (an AEPopup on the same object), for the currency missing.
/// </summary>
public class AENoFunds : MonoBehaviour {
	public enum Mode { Gems }

	public static AENoFunds self;
	public Mode mode;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void Show(Mode mode) {
		this.mode = mode;
		GetComponent<AEPopup>().Show();
	}
}
