using UnityEngine;

/// <summary>
/// A pop-up panel, found through PanelManager by its popUpId. Showing and hiding switch its
/// GameObject on and off; a button gives the result, which closes the panel.
/// </summary>
public class PanelPopUpHelper : MonoBehaviour {
	public delegate void PanelEventHandler();
	public delegate void PanelResultHandler(DialogResult result);

	public event PanelEventHandler OnPanelShown;
	public event PanelEventHandler OnPanelHidden;
	public event PanelResultHandler OnPanelResult;

	public string popUpId = string.Empty;
	public DialogResult result;

	protected virtual void Awake() {
		PanelManager.register(this);
	}

	protected virtual void OnDestroy() {
		PanelManager.unregister(this);
	}

	public void show() {
		gameObject.SetActive(true);
		if (OnPanelShown != null) OnPanelShown();
	}

	public void hide() {
		gameObject.SetActive(false);
		if (OnPanelHidden != null) OnPanelHidden();
	}

	/// <summary>
	/// Called by the panel's buttons: reports the result, then closes the panel.
	/// </summary>
	public void setResult(DialogResult result) {
		this.result = result;
		if (OnPanelResult != null) OnPanelResult(result);
		hide();
	}
}
