namespace Saga.Database.Entities {
	/// <summary>
	/// An action whose effect outlasts the battle, as the server keeps it: its Value is the change it
	/// made, AppliedOn the turn it came on, and it shows the labels of what gave it.
	/// </summary>
	public class PersistentAction : Action {
		[Db("persistentIcon")]
		public string PersistentIcon { get; set; }
		[Db("persistentTitle")]
		public string PersistentTitleId { get; set; }
		[Db("persistentDescription")]
		public string PersistentDescriptionId { get; set; }
		[Db("appliedOn")]
		public int AppliedOn { get; set; }
	}
}
