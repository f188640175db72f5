using Saga.Common;

/// <summary>
/// A monster's place on the battlefield. Its row decides its drawing order and the order in which
/// it takes touches: up is behind the middle, down in front.
/// </summary>
public class BattleSlotMonster : BattleSlotBase {
	public int sortingOrder;
	public int inputPriority;
	public BattleMonsterHelper helper = new BattleMonsterHelper();
	/// <summary>Its own sounds, if it has them.</summary>
	public MonsterSounds sounds;

	public override Fractions Fraction {
		get { return Fractions.MONSTERS; }
	}

	public void updateSortingOrders() {
		sortingOrder = row();
	}

	public void updateInputPriority() {
		inputPriority = row();
	}

	int row() {
		if ((Slot & (Slots.MON_1_UP | Slots.MON_2_UP)) != 0) return 0;
		return (Slot & Slots.MONSTER_SLOT_2) != 0 ? 1 : 2;
	}
}
