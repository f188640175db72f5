/*
 * Keeps one current hub in Instance and passes each battle event to the listeners subscribed on it
 * at that moment, in subscription order. BattleController.Awake calls NewBattle before it
 * subscribes its selection and info-button handlers, so those handlers land on the fresh hub. Code
 * that stored an earlier Instance keeps raising and hearing events on the old hub. The slot code
 * raises the action and effect events as it applies skills. BattleController raises the battle's
 * start once its pack has loaded, and BattlePanel raises the end as a banner appears.
 */
using System;
using Saga.Common;
using SkillAction = Saga.Database.Entities.Action;

/// <summary>
/// The battle's event hub: the battle raises its events through the call* methods, and the HUD,
/// sounds and effects listen on the events. An action's result comes with its flags and its
/// power, negative for a loss. Each battle scene gets a new hub, so listeners of an earlier
/// battle are gone.
/// </summary>
public class BattleHandler {
	/// <summary>
	/// It starts with a hub of its own, so raising or subscribing before any battle scene wakes
	/// needs no null check on Instance.
	/// </summary>
	public static BattleHandler Instance { get; private set; } = new BattleHandler();

	/// <summary>
	/// Replacing the hub, rather than clearing it, is what drops the old listeners: the previous
	/// hub keeps its delegates, but they can no longer be reached through Instance.
	/// </summary>
	internal static void NewBattle() {
		Instance = new BattleHandler();
	}

	public event Action<Relation> OnTurnStarted;
	public event Action<Relation> OnWaveStarted;
	public event Action<Relation> OnWaveEnded;
	public event Action<BattleSlotBase> OnCasterSelected;
	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo> OnSkillPerformStarted;
	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo, SkillAction> OnMainActionStarted;
	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo> OnSkillPerformed;
	/// <summary>
	/// power is the signed change. A 12-point hit arrives as -12 with its flags, and an evade or
	/// resist arrives as 0. A reflection is raised with target and caster swapped and the Reflected
	/// flag.
	/// </summary>
	public event Action<BattleSlotBase, BattleSlotBase, SkillAction, SkillPerformFlag, float> OnActionPerformed;

	public void callTurnStarted(Relation turn) {
		// The null test is needed because raising an event that nobody subscribed to would throw;
		// each call method follows the same pattern.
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

	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo, SkillAction> OnMainActionApplied;
	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo, SkillAction> OnSecondaryActionApplied;
	/// <summary>
	/// Raised for effects made by applied actions; the lasting effects that applyGlobalEffects adds
	/// are put on the slot without it.
	/// </summary>
	public event Action<Effect, BattleSlotBase> OnEffectAdded;
	public event Action<Effect, BattleSlotBase> OnEffectRemoved;
	public event Action<Effect> OnEffectPerformed;
	/// <summary>
	/// Raised once per death, since changeHP raises it only while the slot is still marked alive.
	/// </summary>
	public event Action<BattleSlotBase> OnUnitDied;
	/// <summary>
	/// BattleController's listener makes a friendly unit the actor and any other unit the target.
	/// </summary>
	public event Action<BattleSlotBase> OnUnitSelected;
	public event Action<Relation> OnBattleStarted;
	public event Action<Relation> OnBattleEnded;

	public event Action<BattleSlotBase> OnUnitDraggingEnded;

	// Raised by nothing here: the battle model has no miss chance and no effect that changes or
	// switches on and off.
	public event Action<BattleSlotBase, BattleSlotBase, SkillInfo> OnSkillMissed;
	public event Action<Effect> OnEffectUpdated;
	public event Action<Effect> OnEffectActiveChanged;

	public void callMainActionApplied(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill, SkillAction action) {
		if (OnMainActionApplied != null) OnMainActionApplied(caster, target, skill, action);
	}

	public void callSecondaryActionApplied(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill, SkillAction action) {
		if (OnSecondaryActionApplied != null) OnSecondaryActionApplied(caster, target, skill, action);
	}

	public void callEffectAdded(Effect effect, BattleSlotBase target) {
		if (OnEffectAdded != null) OnEffectAdded(effect, target);
	}

	public void callEffectRemoved(Effect effect, BattleSlotBase target) {
		if (OnEffectRemoved != null) OnEffectRemoved(effect, target);
	}

	public void callEffectPerformed(Effect effect) {
		if (OnEffectPerformed != null) OnEffectPerformed(effect);
	}

	public void callUnitDied(BattleSlotBase unit) {
		if (OnUnitDied != null) OnUnitDied(unit);
	}

	public void callUnitDraggingEnded(BattleSlotBase unit) {
		if (OnUnitDraggingEnded != null) OnUnitDraggingEnded(unit);
	}

	public void callUnitSelected(BattleSlotBase unit) {
		if (OnUnitSelected != null) OnUnitSelected(unit);
	}

	public void callBattleStarted(Relation turn) {
		if (OnBattleStarted != null) OnBattleStarted(turn);
	}

	public void callBattleEnded(Relation turn) {
		if (OnBattleEnded != null) OnBattleEnded(turn);
	}
}
