using System.Collections.Generic;
using Saga.Common;

namespace Saga.Database.Entities {
	/// <summary>
	/// A unit's stats as the server keeps them, by stat; a stat not listed is 0.
	/// </summary>
	public class PersistentStatList : Dictionary<SkillStats, float> {
		public float getStatValue(SkillStats stat) {
			float value;
			return TryGetValue(stat, out value) ? value : 0f;
		}

		public void setStatValue(SkillStats stat, float value) {
			this[stat] = value;
		}

		public void removeStat(SkillStats stat) {
			Remove(stat);
		}
	}
}
