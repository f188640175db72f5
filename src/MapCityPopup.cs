using UnityEngine;

/// <summary>
/// The world map's city popup; pop is its AEPopup, on the same object.
/// </summary>
public class MapCityPopup : MonoBehaviour {
	public static MapCityPopup self;
	public AEPopup pop;

	void Awake() {
		self = this;
		pop = GetComponent<AEPopup>();
	}

	void OnDestroy() {
		if (self == this) self = null;
	}
}
