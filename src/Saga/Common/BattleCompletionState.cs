namespace Saga.Common {
	/// <summary>
	/// How a battle ended: won, lost, or left by the player.
	/// </summary>
	public enum BattleCompletionState {
		LEFT,
		WON,
		LOST
	}
}
