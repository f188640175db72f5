using UnityEngine;

/// <summary>
/// The premium shop popup (an AEPopup on the same object), opened on its diamonds or its stamina
/// tab.
/// </summary>
public class BuyPremiumPopUp : MonoBehaviour {
	public enum Mode { Diamonds, Stamina }

	public static BuyPremiumPopUp Instance;
	public Mode mode;

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		if (Instance == this) Instance = null;
	}

	public void Show(Mode mode) {
		this.mode = mode;
		GetComponent<AEPopup>().Show();
	}
}
