namespace AE {
	/// <summary>
	/// The inputs a UnifiedRequest batch carries.
	/// </summary>
	public enum InputParam {
		PlayerName,
		PlayerPassword,
		PlayerMail,
		PlayerReset,
		LangInput,
		PlayerID,
		QuestID,
		EncounterID,
		NotifyBattleData,
		CraftItemID,
		LootItems
	}
}
