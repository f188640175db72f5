using UnityEngine;

/// <summary>
/// The local player's profile: ids and credentials, kept in PlayerPrefs.
/// </summary>
public class PlayerInfo {
	public static readonly PlayerInfo sharedInstance = new PlayerInfo();

	public string playerId = string.Empty;
	public string userId = string.Empty;
	public string userName = string.Empty;
	public string userPass = string.Empty;
	public string facebookId = string.Empty;

	PlayerInfo() {
		Load();
	}

	/// <summary>
	/// The name a new player registers with: the device's id.
	/// </summary>
	public string deviceName {
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	/// <summary>
	/// A registered player has a user name and a user id.
	/// </summary>
	public bool isUserInfoValid() {
		return !string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(userId);
	}

	public void Load() {
		playerId = PlayerPrefs.GetString("playerId");
		userId = PlayerPrefs.GetString("userId");
		userName = PlayerPrefs.GetString("userName");
		userPass = PlayerPrefs.GetString("userPass");
		facebookId = PlayerPrefs.GetString("facebookId");
	}

	public void Save() {
		PlayerPrefs.SetString("playerId", playerId);
		PlayerPrefs.SetString("userId", userId);
		PlayerPrefs.SetString("userName", userName);
		PlayerPrefs.SetString("userPass", userPass);
		PlayerPrefs.SetString("facebookId", facebookId);
	}
}
