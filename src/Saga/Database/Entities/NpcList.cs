namespace Saga.Database.Entities {
	/// <summary>
	/// The NPC table.
	/// </summary>
	public class NpcList {
	}
}
