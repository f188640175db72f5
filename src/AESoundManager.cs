/// <summary>
/// Plays the game's sound effects while they are switched on (BackgroundMusic.sfxEnabled); nothing
/// is heard here: each effect played is written to the game console.
/// </summary>
public class AESoundManager {
	public static readonly AESoundManager Instance = new AESoundManager();

	public void PlaySFX(string name) {
		if (BackgroundMusic.sfxEnabled) GameConsole.Log("SFX " + name);
	}
}
