using UnityEngine;

/// <summary>
/// The client's own switches: one-time flags, kept in PlayerPrefs so each is set once per install,
/// and whether the first-start timings are taken (off by default).
/// </summary>
public class ClientData {
	public bool isDebugTimerOn;

	public bool isFlagSet(string flag) {
		return PlayerPrefs.GetInt("flag_" + flag) != 0;
	}

	public void setFlag(string flag) {
		PlayerPrefs.SetInt("flag_" + flag, 1);
	}
}
