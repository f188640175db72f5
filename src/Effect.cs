using Saga.Database.Entities;

/// <summary>
/// A buff or debuff on a slot: value is added to its action's stat from the slot's turn start on,
/// for the action's Duration in turns (0: the whole battle).
/// </summary>
public class Effect {
	public Action action;
	public BattleSlotBase slot;
	public float value;
	public int start;

	public Effect(Action action, BattleSlotBase slot, float value) {
		this.action = action;
		this.slot = slot;
		this.value = value;
		start = slot.turn;
	}

	public ActionType effectType {
		get { return action.Kind; }
	}

	/// <summary>Whether it counts now.</summary>
	public bool Active = true;

	/// <summary>It shows an icon on its slot when its action has one.</summary>
	public bool showsIcon {
		get { return !string.IsNullOrEmpty(action.getBigIcon()); }
	}
}
