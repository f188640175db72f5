/*
 * Each blacksmith button keeps itself in a static list while alive, so the scene can look one up
 * by its action; a click hands that action to the blacksmith scene's handler.
 */
using System.Collections.Generic;

/// <summary>
/// A button of the blacksmith scene: a click runs its action in the scene (SceneBlacksmith.ButtonClick).
/// </summary>
public class BlacksmithButton : AE.Button {
	public enum Action {
		CancelCraft,
		Craft,
		GoUnlearnedSchematics,
		GoCraftSchematics,
		LearnSchematic,
		DoLearn,
		CancelLearn,
		RemoveSchematic,
		DoRemoveSchematic,
		CancelRemoveSchematic,
		AddSlots,
		DoAddSlots,
		CancelAddSlots,
		DismissBSMaxLevel
	}

	static readonly List<BlacksmithButton> items = new List<BlacksmithButton>();

	public Action action;

	public static BlacksmithButton FindByAction(Action action) {
		// Returns the first registered button with that action, or null when none is alive.
		return items.Find(b => b.action == action);
	}

	protected override void Awake() {
		base.Awake();
		items.Add(this);
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		// Removing here keeps destroyed buttons out of later lookups.
		items.Remove(this);
	}

	protected override void OnClick() {
		base.OnClick();
		SceneBlacksmith.self.ButtonClick(action);
	}
}
