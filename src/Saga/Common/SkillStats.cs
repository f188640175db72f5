namespace Saga.Common {
	/// <summary>
	/// A unit's stats. Hp is the health an action changes, Health the health a unit keeps between
	/// battles. Strike, Technique, Spell and Curse are the schools an action's power comes from, each
	/// resisted by its Res* chance; CritCh and EvCh are the chances to crit and to evade, DmgRed the
	/// share of damage blocked and Reflect the share sent back to the attacker. The stats after it
	/// are named by the battle's labels but not used by the battle model.
	/// </summary>
	public enum SkillStats {
		Undefined,
		Hp,
		Health,
		Strike,
		Technique,
		Spell,
		Curse,
		ResSt,
		ResTe,
		ResSp,
		ResCu,
		CritCh,
		EvCh,
		DmgRed,
		Reflect,
		Blessing,
		Power,
		Sid,
		Resists,
		Cooldown,
		CrCh,
		MiCh,
		CrChM,
		Vit,
		Dex,
		Str,
		Int,
		BuffTrapEff,
		CureTrapEff,
		TechTrapEff,
		Items,
		Exp,
		Gold
	}
}
