using UnityEngine;

/// <summary>
/// The battle's balance, a data asset (Resources/balance): how much each level above the first adds
/// to power and health, a crit's multiplier, and the seconds a cast and an action's visuals take.
/// </summary>
public class BalanceAsset : ScriptableObject {
	static BalanceAsset instance;

	public float levelGain;
	public float critMultiplier;
	public float castTime;
	public float actionTime;

	public static BalanceAsset Instance {
		get {
			if (!instance) instance = Resources.Load<BalanceAsset>("balance");
			return instance;
		}
	}

	public float levelScale(int level) {
		return 1f + levelGain * (level - 1);
	}
}
