using System;
using System.Collections.Generic;
using System.Linq;
using Saga.Common;

/// <summary>
/// A set of battle slots. Each filter returns a new set with the slots that pass it.
/// </summary>
public class BattleSlots : List<BattleSlotBase> {
	public BattleSlots() {
	}

	BattleSlots(IEnumerable<BattleSlotBase> slots) : base(slots) {
	}

	BattleSlots filter(Func<BattleSlotBase, bool> test) {
		return new BattleSlots(this.Where(test));
	}

	public BattleSlots AllNotEmpty() {
		return filter(s => s.Entity != null);
	}

	public BattleSlots Alive() {
		return filter(s => s.Alive);
	}

	public BattleSlots WithRelation(Relation relation) {
		return filter(s => s.Relation == relation);
	}

	public BattleSlots WithFraction(Fractions fraction) {
		return filter(s => s.Fraction == fraction);
	}

	/// <summary>
	/// The slots at any of the places in the mask.
	/// </summary>
	public BattleSlots WithSlot(Slots slots) {
		return filter(s => (s.Slot & slots) != 0);
	}

	public BattleSlots NotRooted() {
		return filter(s => !s.Rooted);
	}

	public BattleSlots DamageDealers() {
		return filter(s => s.Entity.Skills.Exists(k => k.Type == SkillTypes.DAMAGE));
	}

	public BattleSlots Healers() {
		return filter(s => s.Entity.Skills.Exists(k => k.Type == SkillTypes.HEAL));
	}

	/// <summary>
	/// The slots whose health is below the given share of their full health.
	/// </summary>
	public BattleSlots LowHealth(float share) {
		return filter(s => s.HP < s.MaxHP * share);
	}

	public BattleSlots SuperCharged() {
		return filter(s => s.IsCharged);
	}
}
