using Saga.Common;

/// <summary>
/// A hero's place on the battlefield.
/// </summary>
public class BattleSlotUnit : BattleSlotBase {
	public BattleUnitHelper helper = new BattleUnitHelper();

	public override Fractions Fraction {
		get { return Fractions.Ally; }
	}
}
