// Stand-in for 2D Toolkit's UI manager (tk2dUIManager): made when first asked for; each frame the
// mouse button goes down it raises OnAnyPress, with PressedUIItem the UI item pressed, if any.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour {
	static tk2dUIManager instance;

	public event System.Action OnAnyPress;

	public tk2dUIItem PressedUIItem { get; internal set; }

	public static tk2dUIManager Instance {
		get {
			if (!instance) instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			return instance;
		}
	}

	void Update() {
		if (!Input.GetMouseButtonDown(0)) return;
		if (OnAnyPress != null) OnAnyPress();
		PressedUIItem = null;
	}
}
