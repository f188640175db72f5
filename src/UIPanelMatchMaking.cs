/*
 * Keeps the lobby's players as entries, added when one appears and removed by name when one
 * disappears.
 */
using System.Collections.Generic;

/// <summary>
/// The matchmaking pop-up: lists the players in the lobby.
/// </summary>
public class UIPanelMatchMaking : PanelPopUpHelper {
	public class PlayerEntry {
		public string id;
		public string name;
		public string avatarUrl;
		public int level;
	}

	public readonly List<PlayerEntry> players = new List<PlayerEntry>();

	public void OnPlayerAppeared(string id, string name, string avatarUrl, int level) {
		players.Add(new PlayerEntry { id = id, name = name, avatarUrl = avatarUrl, level = level });
	}

	public void OnPlayerDisappeared(string name) {
		// Every entry of that name goes, duplicates included; no match changes nothing.
		players.RemoveAll(p => p.name == name);
	}
}
