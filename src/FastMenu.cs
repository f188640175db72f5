using System;
using UnityEngine;
using AE;

/// <summary>
/// The quick-navigation bar: Refresh shows each entry whose feature is unlocked (an entry without
/// one always shows).
/// </summary>
public class FastMenu : MonoBehaviour {
	[Serializable]
	public class Entry {
		public GameObject button;
		public AchievementIndex unlock;
	}

	public static FastMenu self;
	public Entry[] entries = new Entry[0];

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void Refresh() {
		foreach (Entry entry in entries) {
			entry.button.SetActive(entry.unlock == AchievementIndex.None || AchievementsManager.Instance.IsUnlocked(entry.unlock));
		}
	}
}
