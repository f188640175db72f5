namespace Saga.Common {
	/// <summary>
	/// A quest's difficulty; the code here names no level.
	/// </summary>
	public enum QuestDifficulty {
	}
}
