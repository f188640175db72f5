/// <summary>
/// How long an action's effect lasts: its turns in this battle (Temporary), or beyond the battle
/// (Persistent), when the server keeps it for the player's next battles.
/// </summary>
public enum ActionType {
	Temporary,
	Persistent
}
