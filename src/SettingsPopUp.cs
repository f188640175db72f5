using System;
using UnityEngine;
using AE;

/// <summary>
/// The settings popup (an AEPopup on the same object): its buttons close it, open the credits,
/// show or hide the debug view, switch music and sound effects (kept in the player's settings),
/// and run the debug cheats that act on what the client keeps: full stamina, unlocking or locking
/// every feature, forgetting the player or resetting the stored preferences. Cheats that need the
/// server's help (gold, gems, keys, items) are not served and say so.
/// </summary>
public class SettingsPopUp : MonoBehaviour {
	public static SettingsPopUp self;
	public AEPopup credits;
	public GameObject debugView;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void ButtonClick(SettingsPopUpButton.Action action) {
		PlayerInfo.Settings settings = PlayerInfo.sharedInstance.settings;
		switch (action) {
			case SettingsPopUpButton.Action.Dismiss:
				GetComponent<AEPopup>().Hide();
				break;
			case SettingsPopUpButton.Action.ShowCredits:
				credits.Show();
				break;
			case SettingsPopUpButton.Action.ShowDebugView:
			case SettingsPopUpButton.Action.HideDebugView:
				debugView.SetActive(action == SettingsPopUpButton.Action.ShowDebugView);
				break;
			case SettingsPopUpButton.Action.ToogleMusic:
				settings.musicOn = !settings.musicOn;
				BackgroundMusic.EnableMusic(settings.musicOn);
				PlayerInfo.sharedInstance.Save();
				break;
			case SettingsPopUpButton.Action.ToogleSFX:
				settings.sfxOn = !settings.sfxOn;
				BackgroundMusic.EnableSfx(settings.sfxOn);
				PlayerInfo.sharedInstance.Save();
				break;
			case SettingsPopUpButton.Action.DEBUG_fullStamina:
				StaminaManager.Instance.Stamina = StaminaManager.Instance.StaminaMax;
				break;
			case SettingsPopUpButton.Action.DEBUG_unlockAll:
			case SettingsPopUpButton.Action.DEBUG_lockAll:
				foreach (AchievementIndex index in Enum.GetValues(typeof(AchievementIndex))) {
					if (index == AchievementIndex.None) continue;
					if (action == SettingsPopUpButton.Action.DEBUG_unlockAll) AchievementsManager.Instance.MarkAsUnlocked(index);
					else AchievementsManager.Instance.Lock(index);
				}
				break;
			case SettingsPopUpButton.Action.DEBUG_resetPlayer:
				PlayerInfo.sharedInstance.Reset();
				break;
			case SettingsPopUpButton.Action.DEBUG_player_to_default:
				UserPrefs.rewind();
				break;
			default:
				GameConsole.LogWarning("Settings: " + action + " needs the server, which has no such cheat");
				break;
		}
	}
}
