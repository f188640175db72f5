/// <summary>
/// The game's sound players.
/// </summary>
public class SoundManager {
	public static readonly SoundManager sharedManager = new SoundManager();

	public readonly Player music = new Player();

	/// <summary>
	/// A sound player; pause stops it where it is.
	/// </summary>
	public class Player {
		public bool paused;

		public void pause() {
			paused = true;
		}
	}
}
