using System.Collections.Generic;
using Saga.Common;

/// <summary>
/// The world map's data as the game server's MapInfo answers it.
/// </summary>
public class RequestMapInfo {
	public class RequestMapInfoResult {
		public List<EncounterInfo> Quests;
		public List<Region> Regions;
		public int TotalLotteryKeysCount;
	}

	/// <summary>
	/// A region of the map: its skin (such as "r00_00") and its place on the region grid.
	/// </summary>
	public class Region {
		public string skin;
		public float X, Y;
	}
}
