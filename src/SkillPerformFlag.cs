using System;

/// <summary>
/// How an action turned out on one target; a result may carry several.
/// </summary>
[Flags]
public enum SkillPerformFlag {
	Crit = 1,
	Blocked = 2,
	Reflected = 4,
	Evaded = 8,
	Resisted = 16,
	Conditional = 32
}
