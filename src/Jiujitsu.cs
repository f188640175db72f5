/// <summary>
/// The game's string scrambler (the same call scrambles and unscrambles). By the project's rule no
/// scrambler or decoder of the game's hidden strings is written, so it refuses.
/// </summary>
public static class Jiujitsu {
	public static string Teach(string text) {
		throw new System.NotSupportedException("Jiujitsu.Teach: the game's string scrambler is not rebuilt (its hidden strings are not decoded here).");
	}
}
