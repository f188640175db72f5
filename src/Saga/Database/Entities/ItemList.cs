namespace Saga.Database.Entities {
	/// <summary>
	/// The item table.
	/// </summary>
	public class ItemList {
	}
}
