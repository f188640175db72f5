using System.Collections.Generic;

/// <summary>
/// A battle report for the server: the player, the quest, encounter and floor, the gold, gems and
/// experience won, each hero's state, and the items gained (by id) and used.
/// </summary>
public class NotifyBattleData {
	public string playerId;
	public string mainQuestId;
	public string subQuestId;
	public int floor;
	public int gold;
	public int gems;
	public int experience;
	public NotifyBattleUnitDataList units;
	public List<string> ItemsGained;
	public InventoryItemInfoList ItemsUsed;

	public NotifyBattleData(string playerId, string mainQuestId, string subQuestId, int floor, int gold, int gems, int experience, NotifyBattleUnitDataList units) {
		this.playerId = playerId;
		this.mainQuestId = mainQuestId;
		this.subQuestId = subQuestId;
		this.floor = floor;
		this.gold = gold;
		this.gems = gems;
		this.experience = experience;
		this.units = units;
	}
}
