using System.Collections.Generic;

/// <summary>
/// The numbers and labels that pop up for a slot: a miss, an evade, or the value with its sign,
/// marked when critical, reflected or blocked. It keeps the texts shown.
/// </summary>
public class BattleMessages {
	public readonly List<string> shown = new List<string>();

	public void addMessage(bool missed, bool evaded, bool crit, bool reflected, bool blocked, float value) {
		string text = missed ? "MISS" : evaded ? "EVADE" : value.ToString("+0;-0;0");
		if (crit) text += " CRIT";
		if (reflected) text += " REFLECT";
		if (blocked) text += " BLOCK";
		shown.Add(text);
	}
}
