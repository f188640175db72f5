using System.Collections.Generic;

namespace Saga.Database.Entities {
	/// <summary>
	/// Lasting buffs and debuffs.
	/// </summary>
	public class PersistentActionList : List<PersistentAction> {
	}
}
