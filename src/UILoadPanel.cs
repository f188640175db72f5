using UnityEngine;

/// <summary>
/// The loading screen with its progress bar; the last one woken is the current one.
/// </summary>
public class UILoadPanel : MonoBehaviour {
	public static UILoadPanel Current;

	public UIProgressBar progressBar;

	void Awake() {
		Current = this;
	}

	/// <summary>
	/// Hides the current loading screen, if there is one.
	/// </summary>
	public static void Hide() {
		if (Current) Current.gameObject.SetActive(false);
	}
}
