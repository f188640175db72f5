namespace Saga.Common {
	/// <summary>
	/// How an action's value counts: as it is (V), or as a percentage of the target's full value of
	/// the stat (P).
	/// </summary>
	public enum SkillEffects {
		V,
		P
	}
}
