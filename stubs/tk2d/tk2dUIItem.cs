// Stand-in for 2D Toolkit's UI item (tk2dUIItem): a press on its object makes it the UI manager's
// pressed item.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
	void OnMouseDown() {
		tk2dUIManager.Instance.PressedUIItem = this;
	}
}
