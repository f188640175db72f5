using System.Collections.Generic;
using Saga;
using Saga.Common;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// A battle of a player against another: the target, or with no target an opponent the server
/// picks (the first other player), for a player-versus-AI fight. Reads the cloud's "squads"
/// collection: under each player's id, the player's name, level and units.
/// </summary>
public class RequestPvABattleInfo : SagaRequest {
	class Squad {
		public string name;
		public int level;
		public UnitInfoList units;
	}

	public BattleInfo Result;
	string playerId;
	string targetPlayerId;

	public static RequestPvABattleInfo New(string playerId, string targetPlayerId, RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		return begin(new RequestPvABattleInfo { playerId = playerId, targetPlayerId = targetPlayerId }, finished, started);
	}

	public override void send() {
		Cloud.storageService.FindAllDocuments("game_db", "squads", this);
	}

	/// <summary>
	/// A player or target that has no squad fails the request.
	/// </summary>
	public override void receive() {
		bool pvp = !string.IsNullOrEmpty(targetPlayerId);
		List<Storage.JSONDocument> squads = new List<Storage.JSONDocument>(((Storage)result).jsonDocList);
		Storage.JSONDocument player = squads.Find(d => d.docId == playerId);
		Storage.JSONDocument enemy = squads.Find(d => pvp ? d.docId == targetPlayerId : d.docId != playerId);
		if (player == null || enemy == null) {
			status = Status.Failed;
			ErrorMessage = "No squad for " + (player == null ? playerId : targetPlayerId);
			return;
		}
		Squad mine = fromJson<Squad>(player.jsonDoc);
		Squad theirs = fromJson<Squad>(enemy.jsonDoc);
		Result = new BattleInfo {
			mode = pvp ? BattleMode.PVP : BattleMode.PVA,
			PlayerId = playerId, PlayerName = mine.name, PlayerLevel = mine.level,
			PlayerUnits = mine.units, PlayerItems = new InventoryItemInfoList(),
			EnemyId = enemy.docId, EnemyName = theirs.name, EnemyLevel = theirs.level,
			EnemyUnits = theirs.units, EnemyItems = new InventoryItemInfoList(),
			pvpData = new List<PvPPlayerData> { new PvPPlayerData { playerId = playerId }, new PvPPlayerData { playerId = enemy.docId } }
		};
	}
}
