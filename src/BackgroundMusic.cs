/// <summary>
/// The game's music and sound effect switches, and the music track playing.
/// </summary>
public static class BackgroundMusic {
	public static bool musicEnabled = true;
	public static bool sfxEnabled = true;
	public static string track;

	public static void Play(string name) {
		track = name;
	}

	public static void EnableMusic(bool enable) {
		musicEnabled = enable;
	}

	public static void EnableSfx(bool enable) {
		sfxEnabled = enable;
	}
}
