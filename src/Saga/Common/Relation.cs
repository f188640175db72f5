namespace Saga.Common {
	/// <summary>
	/// The side of the battle a unit is on: the player's (FRIENDLY, also named Player) or the
	/// enemy's. The turn is a relation too.
	/// </summary>
	public enum Relation {
		FRIENDLY,
		HOSTILE,
		Player = FRIENDLY
	}
}
