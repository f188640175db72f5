/// <summary>
/// What a slot shows of its effects: the icons on its slot (BattleSlotBase.icons), which its
/// effectsHelper animates.
/// </summary>
public class BattleSlotHelper {
	public readonly BattleEffectsHelper effectsHelper = new BattleEffectsHelper();

	/// <summary>A changed effect's icon shows again.</summary>
	public void updateEffect(Effect effect) {
		effectsHelper.appearEffect(effect);
	}

	/// <summary>An ended effect's icon disappears from its slot.</summary>
	public void removeEffect(Effect effect) {
		effect.slot.icons.Remove(effect);
		effectsHelper.dissappearEffect(effect);
	}
}
