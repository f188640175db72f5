using System.Collections.Generic;
using Saga.Common;
using Saga.Database.Entities;

/// <summary>
/// One battle as the server describes it: its mode, both sides with their units and items, the
/// quest it belongs to and its waves (weavesCount of them; WaveInfo is the current one); the
/// player's lasting effects; and what the battle has brought so far, for its report.
/// </summary>
public class BattleInfo {
	public BattleMode mode;
	public string PlayerId;
	public string PlayerName;
	public int PlayerLevel;
	public string EnemyId;
	public string EnemyName;
	public int EnemyLevel;
	public string MainQuestId;
	public string SubQuestId;
	public UnitInfoList PlayerUnits;
	public InventoryItemInfoList PlayerItems;
	public UnitInfoList EnemyUnits;
	public InventoryItemInfoList EnemyItems;
	public int weavesCount;
	public WaveInfo WaveInfo;
	public List<PvPPlayerData> pvpData;
	public PersistentActionList PersistentPlayerActions = new PersistentActionList();
	public int Floor;
	public int GemsBought;
	public int GemsGained;
	public int Experience;
	public bool bossKilled;
	public InventoryItemInfoList ItemsGained = new InventoryItemInfoList();
	public InventoryItemInfoList ItemsUsed = new InventoryItemInfoList();
	public NotifyBattleResult LastNotifyBattleResult;

	/// <summary>
	/// A PvP battle names both players and the enemy brings units.
	/// </summary>
	public bool IsValidPvP() {
		return mode == BattleMode.PVP && pvpData != null && pvpData.Count == 2 && EnemyUnits != null && EnemyUnits.Count > 0;
	}
}
