using System;
using UnityEngine;

/// <summary>
/// The local player's profile: ids, credentials, settings and the data versions held
/// (clientInfo), kept in PlayerPrefs; and the clock offset to the server.
/// </summary>
public class PlayerInfo {
	public static readonly PlayerInfo sharedInstance = new PlayerInfo();

	/// <summary>
	/// The client's clock less the server's.
	/// </summary>
	public static TimeSpan timeDifference;

	/// <summary>
	/// When timeDifference was taken.
	/// </summary>
	public static DateTime timeInitial;

	public string playerId = string.Empty;
	public string userId = string.Empty;
	public string userName = string.Empty;
	public string userPass = string.Empty;
	public string facebookId = string.Empty;
	public Settings settings = new Settings();
	public readonly ClientInfo clientInfo = new ClientInfo();

	/// <summary>
	/// The running client's version, from the build's version asset.
	/// </summary>
	public Version ClientVersion = ReadClientVersion();

	/// <summary>
	/// The player's sound choices.
	/// </summary>
	public class Settings {
		public bool musicOn = true;
		public bool sfxOn = true;
	}

	PlayerInfo() {
		Load();
	}

	/// <summary>
	/// The name a new player registers with: the device's id.
	/// </summary>
	public string deviceName {
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	static Version ReadClientVersion() {
		VersionAsset asset = Resources.Load<VersionAsset>("version");
		return asset == null ? new Version(0, 0, 0) : new Version(asset.MajorVersion, asset.MinorVersion, asset.Build);
	}

	/// <summary>
	/// The server's clock now.
	/// </summary>
	public static DateTime GetServerTime() {
		return DateTime.Now - timeDifference;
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
		settings.musicOn = PlayerPrefs.GetInt("musicOn", 1) != 0;
		settings.sfxOn = PlayerPrefs.GetInt("sfxOn", 1) != 0;
		clientInfo.Load();
	}

	public void Save() {
		PlayerPrefs.SetString("playerId", playerId);
		PlayerPrefs.SetString("userId", userId);
		PlayerPrefs.SetString("userName", userName);
		PlayerPrefs.SetString("userPass", userPass);
		PlayerPrefs.SetString("facebookId", facebookId);
		PlayerPrefs.SetInt("musicOn", settings.musicOn ? 1 : 0);
		PlayerPrefs.SetInt("sfxOn", settings.sfxOn ? 1 : 0);
		clientInfo.Save();
	}

	/// <summary>
	/// Forgets the player's ids and credentials (the data versions stay).
	/// </summary>
	public void Clear() {
		playerId = userId = userName = userPass = facebookId = string.Empty;
	}

	/// <summary>
	/// Clears the player and saves that, so the stored credentials are gone too.
	/// </summary>
	public void Reset() {
		Clear();
		Save();
	}

	public readonly ClientData clientData = new ClientData();
}
