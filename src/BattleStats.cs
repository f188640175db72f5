/// <summary>
/// A unit's changing values in battle: its health.
/// </summary>
public struct BattleStats {
	public static readonly BattleStats zero = new BattleStats();

	public int HP;
}
