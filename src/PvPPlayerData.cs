/// <summary>
/// A player taking part in a PvP battle; the first listed is the host.
/// </summary>
public class PvPPlayerData {
	public string playerId;
}
