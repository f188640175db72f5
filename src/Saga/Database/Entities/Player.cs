namespace Saga.Database.Entities {
	/// <summary>
	/// A player's cloud document. Every key of the document is mapped, as an update writes the
	/// whole document back; the name is the base64 of its UTF-8 text.
	/// </summary>
	public class Player : DbBase {
		[Db("id")]
		public string Id { get; set; }
		[Db("name")]
		public string Name { get; set; }
		[Db("pass")]
		public string Password { get; set; }
		[Db("level")]
		public int Level { get; set; }
		[Db("gems")]
		public int Gems { get; set; }
		[Db("inventory")]
		public string InventoryDocId { get; set; }
		[Db("facebookId")]
		public string FacebookId { get; set; }
	}
}
