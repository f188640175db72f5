namespace AE {
	/// <summary>
	/// The operations the game server answers in a UnifiedRequest batch.
	/// </summary>
	public enum RequestMode {
		ServerInfo,
		Register,
		Balance,
		LocalizedLanguage,
		StatusBarInfo,
		MercenariesDailyGeneration,
		RefillStamina,
		MapInfo,
		ReviveUnits,
		LeaveQuest
	}
}
