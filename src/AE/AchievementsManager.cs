using UnityEngine;

namespace AE {
	/// <summary>
	/// Which features the player has unlocked, and whether each unlock was already shown with its
	/// animation; kept in PlayerPrefs.
	/// </summary>
	public class AchievementsManager {
		public static readonly AchievementsManager Instance = new AchievementsManager();

		const int Unlocked = 1, Animated = 2;

		/// <summary>
		/// One achievement, as the unlock popup shows it.
		/// </summary>
		public class Achievement {
			public readonly AchievementIndex index;

			public Achievement(AchievementIndex index) {
				this.index = index;
			}
		}

		public Achievement this[AchievementIndex index] {
			get { return new Achievement(index); }
		}

		public bool IsUnlocked(AchievementIndex index) {
			return (Flags(index) & Unlocked) != 0;
		}

		public void MarkAsUnlocked(AchievementIndex index) {
			PlayerPrefs.SetInt(Key(index), Flags(index) | Unlocked);
		}

		public bool IsAnimated(AchievementIndex index) {
			return (Flags(index) & Animated) != 0;
		}

		public void MarkAsAnimated(AchievementIndex index) {
			PlayerPrefs.SetInt(Key(index), Flags(index) | Animated);
		}

		/// <summary>
		/// Locks the feature again, as never unlocked.
		/// </summary>
		public void Lock(AchievementIndex index) {
			PlayerPrefs.DeleteKey(Key(index));
		}

		static int Flags(AchievementIndex index) {
			return PlayerPrefs.GetInt(Key(index));
		}

		static string Key(AchievementIndex index) {
			return "achievement_" + index;
		}
	}
}
