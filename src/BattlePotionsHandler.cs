using UnityEngine;

/// <summary>
/// The battle's potions panel: the latest woken is self; Show opens it.
/// </summary>
public class BattlePotionsHandler : MonoBehaviour {
	public static BattlePotionsHandler self;

	public GameObject panel;

	void Awake() {
		self = this;
	}

	public void Show() {
		panel.SetActive(true);
	}
}
