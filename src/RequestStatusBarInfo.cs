using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The status bar's data as the game server's StatusBarInfo answers it.
/// </summary>
public class RequestStatusBarInfo {
	public class RequestStatusBarInfoResult {
		public long gems;
		public int level;
		public long experienceCurrent;
		public List<LevelData> levels;
		public int refillStaminaCost;
		public int refill1StaminaInSeconds;
		public long registerDateMilis;

		public int mercsCount { get; set; }

		/// <summary>Milliseconds left of the mercenaries' offer.</summary>
		public long mercsTimeLeft { get; set; }

		public LevelData GetCurrentLevelData() {
			return levels.Find(l => l.level == level);
		}
	}

	/// <summary>
	/// A level: the experience it starts at and the next one starts at, and its stamina.
	/// </summary>
	public class LevelData {
		public int level;
		public long experience;
		public long experienceNext;
		public int stamina_max;
		public float sec_per_stamina;

		/// <summary>How far the experience is through this level, from 0 to 1.</summary>
		public float LevelProgress(long experienceCurrent) {
			if (experienceNext <= experience) return 1f;
			return Mathf.Clamp01((experienceCurrent - experience) / (float)(experienceNext - experience));
		}
	}
}
