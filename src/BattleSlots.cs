using System;
using System.Collections.Generic;
using System.Linq;
using Saga.Common;
using Action = Saga.Database.Entities.Action;

/// <summary>
/// A set of battle slots. Each filter returns a new set with the slots that pass it. The finders
/// prefer the unit the player chose (BattleController.SelectedUnit, SelectedTarget) and with
/// anyIfNone, or on the player's side with the panel's autofight on, fall back to the first that
/// fits.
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

	/// <summary>
	/// The unit to act now on a side: one with no turns left to wait.
	/// </summary>
	public BattleSlotBase FindCaster(Relation relation, bool anyIfNone) {
		return pick(WithRelation(relation).filter(s => s.cooldown == 0), BattleController.Instance.SelectedUnit, anyIfNone || relation == Relation.FRIENDLY && BattleController.Instance.battlePanel.autofight);
	}

	/// <summary>
	/// The target of the caster's skill: a living unit its main action reaches.
	/// </summary>
	public BattleSlotBase FindSelectedTarget(BattleSlotBase caster, bool anyIfNone) {
		return pick(sideFor(caster.ActiveSkill.mainAction, caster.Relation), BattleController.Instance.SelectedTarget, anyIfNone || caster.Relation == Relation.FRIENDLY && BattleController.Instance.battlePanel.autofight);
	}

	public BattleSlots FindAffectedTargets(BattleSlotBase caster, BattleSlotBase target, bool anyIfNone) {
		return ForAction(caster.ActiveSkill.mainAction, caster.Relation, caster, target, anyIfNone);
	}

	/// <summary>
	/// The slots each action of an item reaches, the player's side using it; the main action's
	/// are returned.
	/// </summary>
	public BattleSlots FindAffectedTargetsForAnItem(SkillInfo skill, BattleSlotBase target, out Dictionary<Action, BattleSlots> actions) {
		actions = new Dictionary<Action, BattleSlots>();
		foreach (Action action in skill.actions.Prepend(skill.mainAction)) actions[action] = ForAction(action, Relation.FRIENDLY, null, target, true);
		return actions[skill.mainAction];
	}

	/// <summary>
	/// The slots an action of a user on a side reaches: the whole side it aims at for an area
	/// action; else the target if it is there, or the caster, or with anyIfNone the first.
	/// </summary>
	public BattleSlots ForAction(Action action, Relation user, BattleSlotBase caster, BattleSlotBase target, bool anyIfNone) {
		BattleSlots side = sideFor(action, user);
		if (action.Area) return side;
		BattleSlotBase one = side.Contains(target) ? target : pick(side, caster, anyIfNone);
		return one != null ? new BattleSlots { one } : new BattleSlots();
	}

	/// <summary>
	/// The living units an action aims at: the user's foes for a hostile one, else its own side.
	/// </summary>
	BattleSlots sideFor(Action action, Relation user) {
		return AllNotEmpty().Alive().WithRelation(action.IsHostile == (user == Relation.FRIENDLY) ? Relation.HOSTILE : Relation.FRIENDLY);
	}

	static BattleSlotBase pick(BattleSlots from, BattleSlotBase chosen, bool anyIfNone) {
		return from.Contains(chosen) ? chosen : anyIfNone ? from.FirstOrDefault() : null;
	}

	public override string ToString() {
		return string.Join(", ", this.Select(s => s.Title));
	}
}
