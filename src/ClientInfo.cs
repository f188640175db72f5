using System;
using System.Collections.Generic;
using UnityEngine;
using Saga.Database;
using SimpleJSON;
using flowgraph.nodes.saga.data;

/// <summary>
/// The versions of the data tables this client holds, compared with the last server info, and the
/// date of the last language download; kept in PlayerPrefs with the player's info.
/// </summary>
public class ClientInfo {
	Dictionary<string, int> tables = new Dictionary<string, int>();
	ServerInfo serverInfo;
	public DateTime LastLangDateTime;

	public void setServerInfo(ServerInfo info) {
		serverInfo = info;
	}

	public int getTableVersion(string table) {
		int version;
		return tables.TryGetValue(table, out version) ? version : 0;
	}

	public void setTableVersion(string table, int version) {
		tables[table] = version;
	}

	/// <summary>
	/// The server's version less the local one; 0 before any server info.
	/// </summary>
	public int getTableVersionDiff(string table) {
		return serverInfo == null ? 0 : serverInfo.getTableVersion(table) - getTableVersion(table);
	}

	public bool isUpToDate(string table) {
		return getTableVersionDiff(table) == 0;
	}

	/// <summary>
	/// Takes the server's version as the local one.
	/// </summary>
	public void updateTableToServer(string table) {
		setTableVersion(table, getTableVersion(table) + getTableVersionDiff(table));
	}

	internal void Load() {
		string json = PlayerPrefs.GetString("tableVersions", "{}");
		tables = (Dictionary<string, int>)DbBase.FromNode(JSON.Parse(json), typeof(Dictionary<string, int>));
		LastLangDateTime = Saga.Utils.Convert.toDateTime(PlayerPrefs.GetString("lastLangDate"), DateTime.MinValue);
	}

	internal void Save() {
		PlayerPrefs.SetString("tableVersions", DbBase.ToNode(tables).ToString());
		PlayerPrefs.SetString("lastLangDate", Saga.Utils.Convert.toString(LastLangDateTime));
	}
}
