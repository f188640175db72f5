using System.Collections.Generic;

namespace Saga.Database.Entities {
	/// <summary>
	/// Localised strings by string id.
	/// </summary>
	public class StringIDList : Dictionary<string, string> {
	}
}
