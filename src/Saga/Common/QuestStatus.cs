namespace Saga.Common {
	/// <summary>
	/// How far the player is with a quest.
	/// </summary>
	public enum QuestStatus {
		NotStarted,
		InProgress,
		Completed
	}
}
