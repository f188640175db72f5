namespace Saga.Common {
	/// <summary>
	/// What a conditional perk watches: nothing (NONE), its unit's health, its side's living units
	/// (FRIENDLIES) or the other side's (ENEMIES).
	/// </summary>
	public enum ActionConditionTrigger {
		NONE,
		HEALTH,
		FRIENDLIES,
		ENEMIES
	}
}
