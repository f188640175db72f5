using UnityEngine;

/// <summary>
/// The base of a scene's controller. The last one woken is the current scene; it runs init() at
/// its start, and setReady() ends its loading screen.
/// </summary>
public class IScene : MonoBehaviour {
	public static IScene CurrentScene;

	protected virtual void Awake() {
		CurrentScene = this;
	}

	protected virtual void Start() {
		init();
	}

	public virtual void init() {
	}

	public void setReady() {
		UILoadPanel.Hide();
	}
}
