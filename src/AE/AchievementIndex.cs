namespace AE {
	/// <summary>
	/// The features and buildings the player unlocks.
	/// </summary>
	public enum AchievementIndex {
		None,
		UnlockBlacksmith,
		UnlockTemple,
		UnlockLottery,
		UnlockMercenaries,
		UnlockTraining,
		UnlockVault,
		UnlockTavern,
		UnlockBattleFastSpeed
	}
}
