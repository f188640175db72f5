using UnityEngine;

/// <summary>
/// The world map's "last campaign" popup (an AEPopup on the same object).
/// </summary>
public class MapLastQuestPopup : MonoBehaviour {
	public void Hide() {
		GetComponent<AEPopup>().Hide();
	}
}
