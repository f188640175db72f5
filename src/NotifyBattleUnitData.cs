using Saga.Common;
using Saga.Database.Entities;

/// <summary>
/// A hero's line in a battle report: its stats and lasting effects, kills and experience, and
/// whether it lived.
/// </summary>
public class NotifyBattleUnitData {
	public string unitId;
	public Slots slot;
	public PersistentStatList stats;
	public PersistentActionList actions;
	public int kills;
	public int experience;
	public bool alive;

	public NotifyBattleUnitData(string unitId, Slots slot, PersistentStatList stats, PersistentActionList actions, int kills, int experience, bool alive) {
		this.unitId = unitId;
		this.slot = slot;
		this.stats = stats;
		this.actions = actions;
		this.kills = kills;
		this.experience = experience;
		this.alive = alive;
	}
}
