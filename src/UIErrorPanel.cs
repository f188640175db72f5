using UnityEngine;

/// <summary>
/// The error overlay; its update page asks the player to install a newer build. The last one
/// woken is the current one.
/// </summary>
public class UIErrorPanel : MonoBehaviour {
	public static UIErrorPanel Current;

	public GameObject panelUpdate;

	void Awake() {
		Current = this;
	}

	public void setVisible(bool visible) {
		gameObject.SetActive(visible);
	}

	public void showPanelUpdate(bool show) {
		if (panelUpdate) panelUpdate.SetActive(show);
	}
}
