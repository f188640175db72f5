using UnityEngine;

/// <summary>
/// The world map's decorative ship, shown once the map is up.
/// </summary>
public class MapShipHandler : MonoBehaviour {
	public void ShowShip() {
		gameObject.SetActive(true);
	}
}
