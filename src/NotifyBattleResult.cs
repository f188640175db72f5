/// <summary>
/// The server's answer to a battle report: the player's experience and gems over every report it
/// has booked.
/// </summary>
public class NotifyBattleResult {
	public int experience;
	public int gems;
}
