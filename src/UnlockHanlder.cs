using UnityEngine;
using AE;

/// <summary>
/// The "new building unlocked" popup; pop is its AEPopup, on the same object. It is Performing
/// from Show until the popup has hidden.
/// </summary>
public class UnlockHanlder : MonoBehaviour {
	public static UnlockHanlder self;
	public AEPopup pop;
	public AchievementsManager.Achievement achievement;

	public bool Performing { get; private set; }

	void Awake() {
		self = this;
		pop = GetComponent<AEPopup>();
		pop.OnDidHide += () => Performing = false;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void Show(AchievementsManager.Achievement achievement) {
		this.achievement = achievement;
		Performing = true;
		pop.Show();
	}
}
