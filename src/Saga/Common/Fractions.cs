namespace Saga.Common {
	/// <summary>
	/// The kind of a unit: a hero (Ally) or a monster (MONSTERS, also named Mob).
	/// </summary>
	public enum Fractions {
		Ally,
		MONSTERS,
		Mob = MONSTERS
	}
}
