using System.Collections.Generic;
using Saga.Common;
using Saga.Database.Entities;

/// <summary>
/// A skill a unit can use, or an item used as one: its texts and icon, its main action and the
/// other actions it does, and the turns its user then waits (Cooldown). A skill whose main action
/// is Passive is a perk.
/// </summary>
public class SkillInfo {
	public SkillTypes Type;
	public string Name;
	public string Description;
	public string Icon;
	public Action mainAction = new Action();
	public List<Action> actions = new List<Action>();
	public int Cooldown = 1;
	/// <summary>The sounds of its cast and of its hit.</summary>
	public string SoundAct;
	public string SoundHit;
}
