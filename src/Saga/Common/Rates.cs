namespace Saga.Common {
	/// <summary>
	/// When an action happens: when its skill is cast (Active), or on its own as a unit's perk
	/// (Passive): at the battle's start, or when its condition comes true.
	/// </summary>
	public enum Rates {
		Active,
		Passive
	}
}
