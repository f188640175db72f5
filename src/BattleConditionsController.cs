using System;
using Saga.Common;

/// <summary>
/// Runs the units' conditional perks. A perk whose trigger is checked runs once a battle, when the
/// share it watches is at or below its action's ConditionValue: its unit's health (HEALTH), its
/// side's living units (FRIENDLIES) or the other side's (ENEMIES).
/// </summary>
public class BattleConditionsController {
	public void checkOnHealth() {
		check(ActionConditionTrigger.HEALTH, (slot, all) => (float)slot.HP / slot.MaxHP);
	}

	public void checkOnFriendlies() {
		check(ActionConditionTrigger.FRIENDLIES, (slot, all) => living(all, slot.Relation));
	}

	public void checkOnEnemies() {
		check(ActionConditionTrigger.ENEMIES, (slot, all) => living(all, slot.Relation == Relation.FRIENDLY ? Relation.HOSTILE : Relation.FRIENDLY));
	}

	static float living(BattleSlots all, Relation side) {
		BattleSlots units = all.AllNotEmpty().WithRelation(side);
		return (float)units.Alive().Count / units.Count;
	}

	void check(ActionConditionTrigger trigger, Func<BattleSlotBase, BattleSlots, float> share) {
		BattleSlots all = BattleController.Instance.AllSlots;
		foreach (BattleSlotBase slot in all.AllNotEmpty().Alive()) {
			foreach (SkillInfo perk in slot.Entity.Skills) {
				Saga.Database.Entities.Action action = perk.mainAction;
				if (action.Condition != trigger || slot.usedPerks.Contains(action) || share(slot, all) > action.ConditionValue) continue;
				slot.usedPerks.Add(action);
				slot.apply(perk, action, all.ForAction(action, slot.Relation, slot, slot, true), true, true);
			}
		}
	}
}
