namespace Saga.Common {
	/// <summary>
	/// A quest on the world map: its id, kind, place on the region grid and how far the player is
	/// with it.
	/// </summary>
	public class EncounterInfo {
		public string QuestID;
		public QuestType Type;
		public float X, Y;

		public QuestStatus Status { get; set; }
	}
}
