using System.Collections.Generic;
using Saga.Common;

/// <summary>
/// A unit as the server describes it: its name, the place it stands at, its health and skills.
/// </summary>
public class UnitInfo {
	public string Name;
	public Slots Slot;
	public int HP;
	public List<SkillInfo> Skills = new List<SkillInfo>();
}
