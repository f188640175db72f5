/// <summary>
/// The names of the game's scenes.
/// </summary>
public static class SceneIDs {
	public const string Login = "Login";
	public const string PVE = "PVE";
}
