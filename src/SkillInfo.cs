using Saga.Common;

/// <summary>
/// A skill a unit can use. Later issues add its actions.
/// </summary>
public class SkillInfo {
	public SkillTypes Type;
}
