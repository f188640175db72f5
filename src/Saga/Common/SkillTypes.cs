namespace Saga.Common {
	/// <summary>
	/// What a skill does to its targets.
	/// </summary>
	public enum SkillTypes {
		DAMAGE,
		HEAL
	}
}
