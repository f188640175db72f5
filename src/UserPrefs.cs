using System;
using UnityEngine;

/// <summary>
/// The player's stored preferences, kept in PlayerPrefs under the key's name. A missing string
/// reads as "", a missing bool as false and a missing long as 0.
/// </summary>
public static class UserPrefs {
	public static bool HasKey(UserPrefsKey key) {
		return PlayerPrefs.HasKey(key.ToString());
	}

	public static string GetStringByKey(UserPrefsKey key) {
		return PlayerPrefs.GetString(key.ToString(), string.Empty);
	}

	public static void SetStringWithKey(UserPrefsKey key, string value) {
		PlayerPrefs.SetString(key.ToString(), value);
	}

	public static bool GetBoolWithKey(UserPrefsKey key) {
		return PlayerPrefs.GetInt(key.ToString(), 0) != 0;
	}

	public static void SetBoolWithKey(UserPrefsKey key, bool value) {
		PlayerPrefs.SetInt(key.ToString(), value ? 1 : 0);
	}

	public static long GetLongByKey(UserPrefsKey key) {
		long value;
		return long.TryParse(GetStringByKey(key), out value) ? value : 0L;
	}

	public static void SetLongWithKey(UserPrefsKey key, long value) {
		SetStringWithKey(key, value.ToString());
	}

	public static void RemoveKey(UserPrefsKey key) {
		PlayerPrefs.DeleteKey(key.ToString());
	}

	/// <summary>
	/// Forgets every preference, as for a newly registered player.
	/// </summary>
	public static void rewind() {
		foreach (UserPrefsKey key in Enum.GetValues(typeof(UserPrefsKey))) RemoveKey(key);
	}
}
