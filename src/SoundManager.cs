/// <summary>
/// The game's sound players.
/// </summary>
public class SoundManager {
	public static readonly SoundManager sharedManager = new SoundManager();

	public readonly Player music = new Player();
	public readonly Player sfx = new Player();

	/// <summary>
	/// A sound player; pause stops it where it is.
	/// </summary>
	public class Player {
		public bool paused;

		public void pause() {
			paused = true;
		}

		/// <summary>
		/// Plays a sound (by its id) through the game's sound effects, unless paused.
		/// </summary>
		public void playSound(SoundLayers layer, string sound, float volume) {
			if (!paused) AESoundManager.Instance.PlaySFX(sound);
		}
	}
}
