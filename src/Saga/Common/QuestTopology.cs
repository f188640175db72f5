namespace Saga.Common {
	/// <summary>
	/// How a quest's encounters are laid out; the code here names no layout.
	/// </summary>
	public enum QuestTopology {
	}
}
