/*
 * Turns battle events raised by BattleHandler into sounds, effect icons and floating combat
 * messages on unit and monster slots. Start subscribes every handler; HP results from
 * OnActionPerformed are summed per target in actionPowerStack, and Update flushes them as messages
 * once timeStatsPowerTreshold seconds pass with no new HP entry, then clears the stack. The
 * battleStarted flag, set and cleared by the battle start and end events, gates only the sound
 * handlers. Effect handlers pick the unit or monster helper by slot type or by Fraction, so a slot
 * whose Fraction does not match its class is not handled.
 */
using UnityEngine;
using System.Collections.Generic;
using Saga.Database.Entities;
using System.Linq;
using Saga.Database;
using Saga.Common;

public class BattleEffectsController : MonoBehaviour
{
    /// <summary>
    /// Running totals for one unit and stat within the current flush window: damage and healing are
    /// summed apart so they do not cancel each other, and flags from every contributing action are
    /// merged.
    /// </summary>
    public class PowerAttribute
    {
        public float      valueNeg;
        public float      valuePos;
        public SkillPerformFlag flag;

        public PowerAttribute()
        {
        }
    }

    /// <summary>
    /// Only the sound handlers read this; messages and effect icons are shown whether or not a
    /// battle is running.
    /// </summary>
    private bool battleStarted = false;

    /// <summary>
    /// Seconds of quiet after the last HP entry before the stack is shown; each new entry restarts
    /// the wait.
    /// </summary>
    public float timeStatsPowerTreshold = 0.1f;
    public bool hasStatsPowers = false;
    public float timeStatsPowerTresholdElapsed = 0;

    public bool debug;
    /// <summary>
    /// Keyed by target slot, then by stat; addStatPower stores only Hp, so each inner dictionary
    /// holds one entry at most.
    /// </summary>
    public Dictionary<BattleSlotBase, Dictionary<SkillStats, PowerAttribute>> actionPowerStack = new Dictionary<BattleSlotBase, Dictionary<SkillStats, PowerAttribute>>();

    public Color colorEvade		= Color.white;
    public Color colorMissed	= Color.white;
    public Color colorDamage	= Color.white;
    public Color colorHealth	= Color.white;
    public Color colorCritical	= Color.white;
    public Color colorBlocked	= Color.white;
    public Color colorReflect	= Color.white;
    public Color colorPerk 		= Color.white;

    /// <summary>
    /// Static, so one table is shared by every instance and built only once, by checkStatsToString.
    /// </summary>
    static Dictionary<SkillStats, string> statsToSTring = null;

    /// <summary>
    /// Sums an action's power into the target's HP entry, ignoring other stats. Example: -30, then
    /// -20, then +10 within one window gives valueNeg -50 and valuePos 10. A power of exactly 0
    /// creates or keeps the entry and merges its flag but adds to neither sum.
    /// </summary>
    public void addStatPower(BattleSlotBase unit, SkillStats stat, float power, SkillPerformFlag flag)
    {
        if(stat == SkillStats.Hp)
        {
            // Restarting the timer on every entry delays the flush until hits stop arriving, so a
            // burst of hits shows as one message.
            timeStatsPowerTresholdElapsed = 0f;
    
            hasStatsPowers = true;
    
            if (!actionPowerStack.ContainsKey(unit))
                actionPowerStack[unit] = new Dictionary<SkillStats, PowerAttribute>();
            if (!actionPowerStack[unit].ContainsKey(stat))
            {
                actionPowerStack[unit][stat] = new PowerAttribute();
                if (power < 0)
                    actionPowerStack[unit][stat].valueNeg = power;
                else if (power > 0)
                    actionPowerStack[unit][stat].valuePos = power;
            }
            else
                if (power < 0)
                    actionPowerStack[unit][stat].valueNeg += power;
                else if (power > 0)
                    actionPowerStack[unit][stat].valuePos += power;
    
            // Flags are ORed, so one crit, block or reflect anywhere in the window marks the whole
            // total.
            actionPowerStack[unit][stat].flag |= flag;
        }
    }

    /// <summary>
    /// Called after each flush so the same totals are not shown twice and Update stops counting
    /// time.
    /// </summary>
    public void resetStatsPowers()
    {
        hasStatsPowers = false;

        actionPowerStack.Clear();
    }

    /// <summary>
    /// Shows one message per unit and stat. Healing takes priority: with valuePos 10 and valueNeg
    /// -50 only 10 is shown. An entry whose sums are both zero shows nothing.
    /// </summary>
    public void showStatsPowers()
    {
        checkStatsToString();

        foreach (KeyValuePair<BattleSlotBase, Dictionary<SkillStats, PowerAttribute>> unitPowers in actionPowerStack)
        {
            BattleSlotBase        unit = unitPowers.Key;
            foreach(KeyValuePair<SkillStats, PowerAttribute> statPowers in unitPowers.Value)
            {
                SkillStats      stat = statPowers.Key;
                float           valueNeg = statPowers.Value.valueNeg;
                float           valuePos = statPowers.Value.valuePos;

                bool            blocked = (statPowers.Value.flag & SkillPerformFlag.Blocked) != 0;
                bool            crit = (statPowers.Value.flag & SkillPerformFlag.Crit) != 0;
                bool            perk = (statPowers.Value.flag & SkillPerformFlag.Conditional) != 0;
                bool            reflect = (statPowers.Value.flag & SkillPerformFlag.Reflected) != 0;

                if ( valuePos > 0)
                {
                    addMessageToTarget(unit, false, false, crit, reflect, blocked, valuePos);
                }
                else if (valueNeg < 0)
                {
                    addMessageToTarget(unit, false, false, crit, reflect, blocked, valueNeg);
                }
            }
        }
    }
    
    /// <summary>
    /// Runs every frame from Update and does nothing until addStatPower has stored something.
    /// </summary>
    public void updateStatsPowers()
    {
        if (hasStatsPowers)
        {
            timeStatsPowerTresholdElapsed += Time.deltaTime;
            // Example: with a 0.1 threshold at 60 frames per second, the flush happens about six
            // frames after the last hit.
            if (timeStatsPowerTresholdElapsed >= timeStatsPowerTreshold)
            {
                showStatsPowers();
                resetStatsPowers();
            }
        }
    }

    /// <summary>
    /// BattleHandler.Instance must already exist when this component starts, or the subscriptions
    /// fail.
    /// </summary>
    void Start()
    {
        BattleHandler.Instance.OnSkillPerformStarted  += OnSkillPerformStarted;
        BattleHandler.Instance.OnMainActionApplied    += OnMainActionApplied;
        BattleHandler.Instance.OnSecondaryActionApplied += OnSecondaryActionApplied;
        BattleHandler.Instance.OnEffectAdded          += OnEffectAdded;
        BattleHandler.Instance.OnEffectUpdated        += OnEffectUpdated;
        BattleHandler.Instance.OnEffectActiveChanged  += OnEffectActiveChanged;
        BattleHandler.Instance.OnEffectRemoved        += OnEffectRemoved;
        BattleHandler.Instance.OnEffectPerformed      += OnEffectPerformed;
        BattleHandler.Instance.OnActionPerformed      += OnActionPerformed;
        BattleHandler.Instance.OnSkillMissed          += OnSkillMissed;
        BattleHandler.Instance.OnUnitDied			  += OnUnitDied;
        BattleHandler.Instance.OnUnitDraggingEnded    += OnUnitDraggingEnded;
        BattleHandler.Instance.OnBattleStarted		  += OnBattleStarted;
        BattleHandler.Instance.OnBattleEnded		  += OnBattleEnded;
    }

    void Update()
    {
        updateStatsPowers();
    }


    private void OnBattleStarted(Relation turn)
    {
        battleStarted = true;
    }

    private void OnBattleEnded(Relation turn)
    {
        battleStarted = false;
    }

    /// <summary>
    /// Plays the skill's act sound for ally casters and for skills with no caster; enemy casters
    /// play nothing here.
    /// </summary>
    private void OnSkillPerformStarted(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill)
    {
        if (battleStarted)
        {
            if (caster == null)
            {
                SoundManager.sharedManager.sfx.playSound(SoundLayers.Effects, skill.SoundAct, 1.0f);
            }
            else if (caster.Fraction == Fractions.Ally)
            {
                SoundManager.sharedManager.sfx.playSound(SoundLayers.Effects, skill.SoundAct, 1.0f);
            }
        }
    }

    /// <summary>
    /// Always plays the skill's hit sound, then, for an HP action with effect V, also the target's
    /// own hit sound: monsters use their sounds component if present, other slots use their
    /// entity's sound.
    /// </summary>
    private void OnMainActionApplied(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill, Saga.Database.Entities.Action action)
    {
        if (battleStarted)
        {
            SoundManager.sharedManager.sfx.playSound(SoundLayers.Effects, skill.SoundHit, 1.0f);

            if (target != null)
            {
                if (action.Stats == SkillStats.Hp && action.Effect == SkillEffects.V)
                {
                    if (target.Fraction == Fractions.Mob)
                    {
                        BattleSlotMonster monster = target as BattleSlotMonster;
                        if (monster && monster.sounds)
                            monster.sounds.playHit();
                    }
                    else {
                        SoundManager.sharedManager.sfx.playSound(SoundLayers.Effects, target.Entity.SoundHit, 1.0f);
                    }
                }
            }
        }
    }

    private void OnSecondaryActionApplied(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill, Saga.Database.Entities.Action action)
    {
    }

    /// <summary>
    /// Only effects without a condition that show an icon get an icon; active-rate effects that are
    /// not applied at once also play the appear animation.
    /// </summary>
    private void OnEffectAdded(Effect effect, BattleSlotBase target)
    {
        if (debug)
            Debug.LogWarning("Effect added : " + LocalLang.findTextWithStringId(effect.action.getTitleId()) + " for " + target.Title);

        if (!effect.action.HasCondition && effect.showsIcon)
        {
            target.addEffect(effect);

            if (effect.showsIcon && effect.action.Rate == Rates.Active && !effect.action.ApplyEffectImmediate)
            {
                if (effect.slot is BattleSlotUnit)
                {
                    BattleSlotUnit unit = effect.slot as BattleSlotUnit;
                    unit.helper.effectsHelper.appearEffect(effect);
                }
                else if (effect.slot is BattleSlotMonster)
                {
                    BattleSlotMonster monster = effect.slot as BattleSlotMonster;
                    monster.helper.effectsHelper.appearEffect(effect);
                }
            }
        }
    }

    /// <summary>
    /// The helper is chosen by Fraction and the slot is cast to match, so it assumes Mob slots are
    /// monsters and Ally slots are units.
    /// </summary>
    private void OnEffectUpdated(Effect effect)
    {
        if (debug)
            Debug.LogError("Effect updated : " + LocalLang.findTextWithStringId(effect.action.getTitleId()) + " for " + effect.slot.Title);

        if (effect.slot != null && effect.showsIcon)
        {
            if (effect.slot.Fraction == Fractions.Mob)
            {
                (effect.slot as BattleSlotMonster).helper.updateEffect(effect);
            }
            else if (effect.slot.Fraction == Fractions.Ally)
            {
                (effect.slot as BattleSlotUnit).helper.updateEffect(effect);
            }
        }
    }

    /// <summary>
    /// Plays the appear or disappear animation on the icon to match the effect's new Active state.
    /// </summary>
    private void OnEffectActiveChanged(Effect effect)
    {
        if (debug)
            Debug.LogError("Effect active changed : " + LocalLang.findTextWithStringId(effect.action.getTitleId()) + " for " + effect.slot.Title + " changet to: " + (effect.Active ? "ACTIVE" : "INACTIVE"));

        if (effect.showsIcon)
        {
            if (effect.slot is BattleSlotUnit)
            {
                BattleSlotUnit unit = effect.slot as BattleSlotUnit;
                if (effect.Active)
                    unit.helper.effectsHelper.appearEffect(effect);
                else
                    unit.helper.effectsHelper.dissappearEffect(effect);
            }
            else if (effect.slot is BattleSlotMonster)
            {
                BattleSlotMonster monster = effect.slot as BattleSlotMonster;
                if (effect.Active)
                    monster.helper.effectsHelper.appearEffect(effect);
                else
                    monster.helper.effectsHelper.dissappearEffect(effect);
            }
        }
    }

    /// <summary>
    /// Pings the effect's icon each time the effect acts.
    /// </summary>
    private void OnEffectPerformed(Effect effect)
    {
        if (debug)
            Debug.LogError("Effect " + LocalLang.findTextWithStringId(effect.action.getTitleId()) + " for " + effect.slot.Title + " PERFORMED");

        if (effect.showsIcon)
        {
            if (effect.slot is BattleSlotUnit)
            {
                BattleSlotUnit unit = effect.slot as BattleSlotUnit;
                unit.helper.effectsHelper.pingEffect(effect);
            }
            else if (effect.slot is BattleSlotMonster)
            {
                BattleSlotMonster monster = effect.slot as BattleSlotMonster;
                monster.helper.effectsHelper.pingEffect(effect);
            }
        }
    }


    /// <summary>
    /// Removes the icon and then refreshes the target's stat display for the effect's stat; effects
    /// without an icon leave the stats display untouched here.
    /// </summary>
    private void OnEffectRemoved(Effect effect, BattleSlotBase target)
    {
        if (debug)
            Debug.LogErrorFormat("REMOVED Effect {0} from {1}", effect.action.ToString(), target.Title);

        if (effect.showsIcon)
        {
            if (target.Fraction == Fractions.Mob)
            {
                (target as BattleSlotMonster).helper.removeEffect(effect);
                target.updateStats(effect.action.Stats, effect.action.Effect);
            }
            else if (target.Fraction == Fractions.Ally)
            {
                (target as BattleSlotUnit).helper.removeEffect(effect);
                target.updateStats(effect.action.Stats, effect.action.Effect);
            }
        }
    }

    /// <summary>
    /// Evasion shows an evade message at once; resisted actions show nothing; all others go to the
    /// HP stack, where non-HP stats are dropped.
    /// </summary>
    private void OnActionPerformed(BattleSlotBase caster, BattleSlotBase target, Saga.Database.Entities.Action action, SkillPerformFlag flag, float power)
    {
        if((flag & SkillPerformFlag.Evaded) == SkillPerformFlag.Evaded)
        {
            addMessageToTarget(target, false, true, false, false, false, 0);
        }
        else if((flag & SkillPerformFlag.Resisted) != SkillPerformFlag.Resisted)
        {
            addStatPower(target, action.Stats, power, flag);
        }
    }

    /// <summary>
    /// A miss is passed as both missed and evaded.
    /// </summary>
    private void OnSkillMissed(BattleSlotBase caster, BattleSlotBase target, SkillInfo skill)
    {
        addMessageToTarget(target, true, true, false, false, false, 0);
    }

    /// <summary>
    /// Only non-monster deaths play a sound, and a slot can suppress it with skipDeathSound.
    /// </summary>
    private void OnUnitDied(BattleSlotBase unit)
    {
        if (battleStarted)
        {
            if (unit.Fraction != Fractions.Mob)
            {
                if (!unit.skipDeathSound)
                    SoundManager.sharedManager.sfx.playSound(SoundLayers.Effects, unit.Entity.SoundDie, 1.0f);
            }
        }
    }

    /// <summary>
    /// Finishing a drag selects the dragged unit.
    /// </summary>
    private void OnUnitDraggingEnded(BattleSlotBase unit)
    {
        BattleHandler.Instance.callUnitSelected(unit);
    }

    /// <summary>
    /// Fills the shared table on first use only; Undefined maps to an empty string.
    /// </summary>
    private void checkStatsToString()
    {
        if (statsToSTring == null)
        {
            statsToSTring = new Dictionary<SkillStats, string>();
            statsToSTring[SkillStats.Blessing] = "BLESSING";
            statsToSTring[SkillStats.Curse] = "CURSE";
            statsToSTring[SkillStats.Spell] = "SPELL";
            statsToSTring[SkillStats.Strike] = "STRIKE";
            statsToSTring[SkillStats.Technique] = "TECHNIQUE";
            statsToSTring[SkillStats.Power] = "POWER";
            statsToSTring[SkillStats.Sid] = "SID";
            statsToSTring[SkillStats.Resists] = "RESISTANCES";
            statsToSTring[SkillStats.Cooldown] = "COOLDOWN";
            statsToSTring[SkillStats.CrCh] = "CR CH";
            statsToSTring[SkillStats.CritCh] = "CRIT CH";
            statsToSTring[SkillStats.EvCh] = "EV CH";
            statsToSTring[SkillStats.DmgRed] = "DMG RED";
            statsToSTring[SkillStats.MiCh] = "MI CH";
            statsToSTring[SkillStats.CrChM] = "CR CH M";
            statsToSTring[SkillStats.ResCu] = "RES Cu";
            statsToSTring[SkillStats.ResSp] = "RES Sp";
            statsToSTring[SkillStats.ResSt] = "RES St";
            statsToSTring[SkillStats.ResTe] = "RES Te";
            statsToSTring[SkillStats.DmgRed] = "DMG RED";
            statsToSTring[SkillStats.Vit] = "VIT";
            statsToSTring[SkillStats.Hp] = "HP";
            statsToSTring[SkillStats.Dex] = "DEX";
            statsToSTring[SkillStats.Str] = "STR";
            statsToSTring[SkillStats.Int] = "INT";
            statsToSTring[SkillStats.BuffTrapEff] = "B EFF";
            statsToSTring[SkillStats.CureTrapEff] = "C EFF";
            statsToSTring[SkillStats.TechTrapEff] = "T EFF";
            statsToSTring[SkillStats.Items] = "ITEMS";
            statsToSTring[SkillStats.Undefined] = string.Empty;
            statsToSTring[SkillStats.Exp] = "EXP";
            statsToSTring[SkillStats.Gold] = "GOLD";
        }
    }

    /// <summary>
    /// Routes the message to the helper matching the target's Fraction; targets of any other
    /// Fraction get no message.
    /// </summary>
    private void addMessageToTarget(BattleSlotBase target, bool missed, bool evaded, bool critical, bool reflected, bool blocked, float value)
    {
        if (target.Fraction == Fractions.Ally)
        {
            (target as BattleSlotUnit).helper.panelMessages.addMessage(missed, evaded, critical, reflected, blocked, value);
        }
        else if (target.Fraction == Fractions.Mob)
        {
            (target as BattleSlotMonster).helper.messages.addMessage(missed, evaded, critical, reflected, blocked, value);
        }
    }
}
