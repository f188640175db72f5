namespace Saga.Database.Entities {
	/// <summary>
	/// An entry of the item table.
	/// </summary>
	public class Item : DbBase {
		[Db("id")]
		public int Id { get; set; }
	}
}
