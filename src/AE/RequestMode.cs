namespace AE {
	/// <summary>
	/// The operations the game server answers in a UnifiedRequest batch.
	/// </summary>
	public enum RequestMode {
		ServerInfo,
		Register,
		Balance,
		LocalizedLanguage,
		EnterQuest,
		Explore,
		PlayerInventory,
		PlayerParty,
		NotifyBattleFinished,
		CompleteQuest,
		LeaveQuest,
		ClaimRewards,
		StatusBarInfo,
		MercenariesDailyGeneration,
		RefillStamina,
		MapInfo,
		ReviveUnits,
		BlacksmithSchemas,
		BlacksmithLearnSchema,
		BlacksmithRemoveSchema,
		BlacksmithAddSlots,
		BlacksmithCraft,
		UpdateQuest
	}
}
