namespace Saga.Common {
	/// <summary>
	/// The kind of battle: against the quest's monsters (PVE), against a copy of a player's squad
	/// (PVA) or against a player online (PVP). NONE is a battle not set up.
	/// </summary>
	public enum BattleMode {
		NONE,
		PVE,
		PVA,
		PVP
	}
}
