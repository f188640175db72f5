using System.Collections.Generic;

/// <summary>
/// One action to apply (BattleSlotBase.applyActionForTargets): the action, its caster (none for
/// an item) with its level, its skill and targets; effects gets the effects it made.
/// </summary>
public class ApplyActionInfo {
	public Saga.Database.Entities.Action action;
	public BattleSlotBase caster;
	public BattleSlots targets;
	public bool isMainAction;
	/// <summary>A perk's run: its results are marked Conditional.</summary>
	public bool applyConditions;
	public int casterLevel;
	public BattleSlots characters;
	public BattleSlots previous;
	public SkillInfo skill;
	public List<Effect> effects;
}
