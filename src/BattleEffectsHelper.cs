using System.Collections.Generic;

/// <summary>
/// Animates a slot's effect icons: an icon appears, pings when its effect acts, and disappears.
/// It keeps each icon's last animation.
/// </summary>
public class BattleEffectsHelper {
	public readonly Dictionary<Effect, string> played = new Dictionary<Effect, string>();

	public void appearEffect(Effect effect) {
		played[effect] = "appear";
	}

	public void pingEffect(Effect effect) {
		played[effect] = "ping";
	}

	public void dissappearEffect(Effect effect) {
		played[effect] = "disappear";
	}
}
