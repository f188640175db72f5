namespace Saga.Common {
	/// <summary>
	/// What a skill or an action does to its targets: hurt or heal them, or raise or lower one of
	/// their stats for a while (BUFF, DEBUFF).
	/// </summary>
	public enum SkillTypes {
		DAMAGE,
		HEAL,
		BUFF,
		DEBUFF
	}
}
