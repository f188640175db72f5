/// <summary>
/// The game's analytics wrapper: each event is written to the game console.
/// </summary>
public class GoogleAnaliticsComponent {
	public static readonly GoogleAnaliticsComponent Instance = new GoogleAnaliticsComponent();

	public void LogEvent(string category, string action, string label, long value = 0) {
		GameConsole.LogFormat("Analytics event {0}/{1}/{2}/{3}", category, action, label, value);
	}
}
