using UnityEngine;

/// <summary>
/// The game's analytics funnel for gem spending: the player's first spend of gems, then each later
/// one, as analytics events.
/// </summary>
public static class GA {
	public static void FirstPurchaseForGemsAndAfterGemsPurchase(string item, int gems) {
		bool first = PlayerPrefs.GetInt("ga_gems_spent") == 0;
		if (first) PlayerPrefs.SetInt("ga_gems_spent", 1);
		GoogleAnaliticsComponent.Instance.LogEvent("gems_funnel", first ? "first_spend" : "later_spend", item, gems);
	}
}
