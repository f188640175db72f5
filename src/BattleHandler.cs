using System;
using Saga.Common;
using SkillAction = Saga.Database.Entities.Action;

/// <summary>
/// The battle's event hub: the battle raises its events through the call* methods, and the HUD,
/// sounds and effects listen on the events. An action's result comes with its flags and its
/// power, negative for a loss.
/// </summary>
public class BattleHandler {
	public static readonly BattleHandler Instance = new BattleHandler();

	public event Action<Relation> OnTurnStarted;
	public event Action<Relation> OnWaveStarted;
	public event Action<Relation> OnWaveEnded;
	public event Action<BattleSlotBase> OnCasterSelected;
	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo> OnSkillPerformStarted;
	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo, SkillAction> OnMainActionStarted;
	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo> OnSkillPerformed;
	public event Action<BattleSlotBase, BattleSlotBase, SkillAction, SkillPerformFlag, float> OnActionPerformed;

	public void callTurnStarted(Relation turn) {
		if (OnTurnStarted != null) OnTurnStarted(turn);
	}

	public void callWaveStarted(Relation relation) {
		if (OnWaveStarted != null) OnWaveStarted(relation);
	}

	public void callWaveEnded(Relation relation) {
		if (OnWaveEnded != null) OnWaveEnded(relation);
	}

	public void callCasterSelected(BattleSlotBase caster) {
		if (OnCasterSelected != null) OnCasterSelected(caster);
	}

	public void callSkillPerformStarted(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill) {
		if (OnSkillPerformStarted != null) OnSkillPerformStarted(caster, target, skill);
	}

	public void callMainActionStarted(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill, SkillAction action) {
		if (OnMainActionStarted != null) OnMainActionStarted(caster, target, skill, action);
	}

	public void callSkillPerformed(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill) {
		if (OnSkillPerformed != null) OnSkillPerformed(caster, target, skill);
	}

	public void callActionPerformed(BattleSlotBase caster, BattleSlotBase target, SkillAction action, SkillPerformFlag flag, float power) {
		if (OnActionPerformed != null) OnActionPerformed(caster, target, action, flag, power);
	}

	public event Action OnButtonUnitInfoPushed;

	public void callButtonUnitInfoPushed() {
		if (OnButtonUnitInfoPushed != null) OnButtonUnitInfoPushed();
	}
}
