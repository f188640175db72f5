/// <summary>
/// A monster's slot display: its numbers and labels pop up over it.
/// </summary>
public class BattleMonsterHelper : BattleSlotHelper {
	public readonly BattleMessages messages = new BattleMessages();
}
