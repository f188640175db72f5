namespace Saga.Common {
	/// <summary>
	/// The kinds of quest.
	/// </summary>
	public enum QuestType {
		Quest,
		Dungeon
	}
}
