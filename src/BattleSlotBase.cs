using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Saga.Common;
using Saga.Database.Entities;
using UnityEngine;

/// <summary>
/// A unit's place on the battlefield: the unit (Entity), its side and place, its health (statsRel),
/// the turns it still waits before acting (cooldown), its super charge, full at 1, its kills and
/// the effects on it.
/// </summary>
public abstract class BattleSlotBase : MonoBehaviour {
	static readonly System.Random random = new System.Random();
	static readonly Dictionary<SkillStats, SkillStats> resistances = new Dictionary<SkillStats, SkillStats> {
		{ SkillStats.Strike, SkillStats.ResSt }, { SkillStats.Technique, SkillStats.ResTe },
		{ SkillStats.Spell, SkillStats.ResSp }, { SkillStats.Curse, SkillStats.ResCu }
	};

	public UnitInfo Entity;
	public Relation Relation;
	public Slots Slot;
	public BattleStats statsRel;
	public int MaxHP;
	public bool Alive;
	public bool Rooted;
	public int cooldown;
	public float charge;
	public bool CanApplyCharge;
	public int kills;
	/// <summary>The unit's own turns so far.</summary>
	public int turn;
	public List<Effect> effects = new List<Effect>();
	/// <summary>The conditional perks that have run this battle: each runs once.</summary>
	public List<Action> usedPerks = new List<Action>();
	public bool skipDeathSound;
	/// <summary>The effects whose icons it shows.</summary>
	public List<Effect> icons = new List<Effect>();

	public abstract Fractions Fraction { get; }

	public int HP {
		get { return statsRel.HP; }
		set { statsRel.HP = value; }
	}

	public string Title {
		get { return Entity.Name; }
	}

	public bool IsCharged {
		get { return charge >= 1f; }
	}

	/// <summary>Where trails aim.</summary>
	public Transform center {
		get { return transform; }
	}

	/// <summary>The skill it casts: its first that is not a perk.</summary>
	public SkillInfo ActiveSkill {
		get { return Entity.Skills.Find(s => s.mainAction.Rate == Rates.Active); }
	}

	/// <summary>A stat with the effects on it.</summary>
	public float getStat(SkillStats stat) {
		return Entity.Stats.getStatValue(stat) + effects.Where(e => e.action.Stats == stat).Sum(e => e.value);
	}

	public void Initialize(UnitInfo entity, Relation relation) {
		Relation = relation;
		Slot = entity.Slot;
		Initialize(entity, BalanceAsset.Instance);
	}

	/// <summary>
	/// Full health grows with the unit's level; a unit starts with the health it kept, if any.
	/// </summary>
	public void Initialize(UnitInfo entity, BalanceAsset balance) {
		Entity = entity;
		MaxHP = Mathf.RoundToInt(entity.HP * balance.levelScale(entity.Level));
		HP = entity.Stats.ContainsKey(SkillStats.Health) ? (int)entity.Stats.getStatValue(SkillStats.Health) : MaxHP;
		Alive = HP > 0;
	}

	/// <summary>
	/// One of its own turns passes: a turn less to wait, and the effects whose turns are over end.
	/// </summary>
	public void decreaseCooldown() {
		if (cooldown > 0) cooldown--;
		turn++;
		foreach (Effect ended in effects.Where(e => e.action.Duration > 0 && turn - e.start >= e.action.Duration).ToList()) {
			effects.Remove(ended);
			BattleHandler.Instance.callEffectRemoved(ended, this);
		}
	}

	public void setActualCooldown(int turns) {
		cooldown = turns;
	}

	/// <summary>
	/// Forgets what this battle did to it: the perks it used and the effects that end with it.
	/// </summary>
	public void resetLocalEffects() {
		usedPerks.Clear();
		effects.RemoveAll(e => e.effectType != ActionType.Persistent);
	}

	public void setAlive() {
		Alive = Entity.IsAlive = true;
	}

	/// <summary>
	/// Applies its perks that need no condition, on itself or, for an area perk, on its side. Its
	/// equipment's bonuses come with the unit's stats.
	/// </summary>
	public void inintializePerksAndEquippment(BattleSlots side) {
		foreach (SkillInfo perk in Entity.Skills.Where(s => s.mainAction.Rate == Rates.Passive && !s.mainAction.HasCondition)) {
			apply(perk, perk.mainAction, perk.mainAction.Area ? side : new BattleSlots { this }, true, false);
		}
	}

	/// <summary>
	/// Puts the player's lasting buffs and debuffs, with the changes they made, on it.
	/// </summary>
	public void applyGlobalEffects(BattleSlots side, PersistentActionList actions) {
		foreach (PersistentAction action in actions) effects.Add(new Effect(action, this, action.IsHostile ? -action.Value : action.Value));
	}

	/// <summary>
	/// Casts a skill, whose cooldown starts at once: after the cast time it applies the main action
	/// to the targets and each other action to the slots it reaches, then ends when the longest of
	/// their visuals has played. The BattleHandler hears each step.
	/// </summary>
	public void performSkill(SkillInfo skill, BattleSlots targets, BattleSlotBase selected) {
		cooldown = skill.Cooldown;
		StartCoroutine(perform(skill, targets, selected));
	}

	IEnumerator perform(SkillInfo skill, BattleSlots targets, BattleSlotBase selected) {
		BattleHandler.Instance.callSkillPerformStarted(this, selected, skill);
		yield return new WaitForSeconds(BalanceAsset.Instance.castTime);
		BattleHandler.Instance.callMainActionStarted(this, selected, skill, skill.mainAction);
		float wait = apply(skill, skill.mainAction, targets, true, false);
		BattleHandler.Instance.callMainActionApplied(this, selected, skill, skill.mainAction);
		foreach (Action action in skill.actions) {
			BattleSlots reached = BattleController.Instance.AllSlots.ForAction(action, Relation, this, selected, true);
			wait = Mathf.Max(wait, apply(skill, action, reached, false, false));
			BattleHandler.Instance.callSecondaryActionApplied(this, selected, skill, action);
		}
		yield return new WaitForSeconds(wait);
		BattleHandler.Instance.callSkillPerformed(this, selected, skill);
	}

	/// <summary>
	/// Applies one of its actions, cast by itself.
	/// </summary>
	public float apply(SkillInfo skill, Action action, BattleSlots targets, bool isMain, bool conditions) {
		return applyActionForTargets(new ApplyActionInfo {
			action = action, caster = this, targets = targets, isMainAction = isMain, applyConditions = conditions,
			casterLevel = Entity.Level, characters = BattleController.Instance.AllSlots, previous = new BattleSlots(), skill = skill
		});
	}

	/// <summary>
	/// Applies an action to each target and returns the seconds its visuals take. A hostile action
	/// is evaded by the target's EvCh (if it has a caster) or resisted by its resistance to the
	/// action's school, and then does nothing. Its power is the action's value plus the caster's
	/// stat of its school, grown by the caster's level, or for a P effect a percentage of the
	/// target's full value; the caster's CritCh may multiply it. Damage is cut by the target's
	/// DmgRed (blocked) and the target's Reflect share of it hurts the caster; health changes are
	/// whole. A buff or debuff becomes an effect on the target, a persistent one with a
	/// PersistentAction of its own (raised as OnEffectAdded); the effects that block are raised as
	/// performed. Each result is raised as OnActionPerformed, negative for a loss.
	/// </summary>
	public static float applyActionForTargets(ApplyActionInfo info) {
		BalanceAsset balance = BalanceAsset.Instance;
		Action action = info.action;
		BattleSlotBase caster = info.caster;
		info.effects = new List<Effect>();
		foreach (BattleSlotBase target in info.targets) {
			SkillPerformFlag flag = info.applyConditions && action.HasCondition ? SkillPerformFlag.Conditional : 0;
			SkillStats resistance;
			if (action.IsHostile && caster != null && roll(target.getStat(SkillStats.EvCh))) {
				flag |= SkillPerformFlag.Evaded;
			} else if (action.IsHostile && resistances.TryGetValue(action.School, out resistance) && roll(target.getStat(resistance))) {
				flag |= SkillPerformFlag.Resisted;
			}
			if ((flag & (SkillPerformFlag.Evaded | SkillPerformFlag.Resisted)) != 0) {
				BattleHandler.Instance.callActionPerformed(caster, target, action, flag, 0f);
				continue;
			}
			float power = action.Effect == SkillEffects.P
				? action.Value / 100f * (action.Stats == SkillStats.Hp ? target.MaxHP : target.Entity.Stats.getStatValue(action.Stats))
				: (action.Value + (caster != null ? caster.getStat(action.School) : 0f)) * balance.levelScale(info.casterLevel);
			if (caster != null && roll(caster.getStat(SkillStats.CritCh))) {
				power *= balance.critMultiplier;
				flag |= SkillPerformFlag.Crit;
			}
			if (action.Type == SkillTypes.DAMAGE && target.getStat(SkillStats.DmgRed) > 0f) {
				power *= 1f - target.getStat(SkillStats.DmgRed);
				flag |= SkillPerformFlag.Blocked;
				foreach (Effect guard in target.effects.Where(e => e.action.Stats == SkillStats.DmgRed)) BattleHandler.Instance.callEffectPerformed(guard);
			}
			bool health = action.Type == SkillTypes.DAMAGE || action.Type == SkillTypes.HEAL;
			if (health) power = Mathf.Round(power);
			float change = action.IsHostile ? -power : power;
			if (health) {
				target.changeHP(change, caster);
			} else {
				Effect effect = new Effect(action.Kind == ActionType.Persistent ? persistent(action, power) : action, target, change);
				target.effects.Add(effect);
				info.effects.Add(effect);
				BattleHandler.Instance.callEffectAdded(effect, target);
			}
			BattleHandler.Instance.callActionPerformed(caster, target, action, flag, change);
			float reflected = Mathf.Round(action.Type == SkillTypes.DAMAGE ? power * target.getStat(SkillStats.Reflect) : 0f);
			if (caster != null && reflected > 0f) {
				caster.changeHP(-reflected, target);
				BattleHandler.Instance.callActionPerformed(target, caster, action, SkillPerformFlag.Reflected, -reflected);
			}
		}
		return info.targets.Count > 0 ? balance.actionTime : 0f;
	}

	static bool roll(float chance) {
		return random.NextDouble() < chance;
	}

	static PersistentAction persistent(Action action, float power) {
		PersistentAction copy = new PersistentAction();
		copy.Parse(action.ToJSON);
		copy.Value = power;
		return copy;
	}

	/// <summary>
	/// Health stays between 0 and full; at 0 the unit dies and the one who dealt the blow gets
	/// the kill.
	/// </summary>
	void changeHP(float change, BattleSlotBase by) {
		HP = System.Math.Min(System.Math.Max(HP + (int)change, 0), MaxHP);
		if (HP == 0 && Alive) {
			Alive = Entity.IsAlive = false;
			if (by != null) by.kills++;
			BattleHandler.Instance.callUnitDied(this);
		}
	}

	/// <summary>
	/// A press released on it while the player's battle input (layer 0) is on ends its drag.
	/// </summary>
	void OnMouseUpAsButton() {
		if (InputLayers.isLayerActive(0)) BattleHandler.Instance.callUnitDraggingEnded(this);
	}

	/// <summary>
	/// Shows the effect's icon.
	/// </summary>
	public void addEffect(Effect effect) {
		icons.Add(effect);
	}

	/// <summary>
	/// Refreshes a stat after an effect on it ended. Stats are read live (getStat), so nothing is
	/// kept that needs it.
	/// </summary>
	public void updateStats(SkillStats stat, SkillEffects kind) {
	}
}
