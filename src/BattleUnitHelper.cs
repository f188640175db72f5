/// <summary>
/// A hero's slot display: its numbers and labels show in its HUD panel.
/// </summary>
public class BattleUnitHelper : BattleSlotHelper {
	public readonly BattleMessages panelMessages = new BattleMessages();
}
