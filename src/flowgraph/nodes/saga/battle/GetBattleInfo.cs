/*
 * Reads a BattleInfo from the battleInfo input. When it has both a player id and an enemy id, the
 * player's and enemy's name, id and level are copied to outputs and OnValid fires; otherwise
 * OnInvalid fires.
 */
using UnityEngine;
using Saga;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Output the player and enemy data of a battle.
	/// </summary>
	[FlowgraphNode("GetBattleInfo")]
	[FlowgraphInput("Sync")]
	[FlowgraphInput("battleInfo", AnchorType.Other)]
	[FlowgraphOutput("OnValid", AnchorType.Event)]
	[FlowgraphOutput("OnInvalid", AnchorType.Event)]
	[FlowgraphOutput("playerName", AnchorType.String)]
	[FlowgraphOutput("playerId", AnchorType.String)]
	[FlowgraphOutput("playerLevel", AnchorType.Integer)]
	[FlowgraphOutput("enemyName", AnchorType.String)]
	[FlowgraphOutput("enemyId", AnchorType.String)]
	[FlowgraphOutput("enemyLevel", AnchorType.Integer)]
	public class GetBattleInfo : Node 
	{
		public void Sync () 
		{
			BattleInfo battleInfo = getInputValue("battleInfo", null) as BattleInfo;

			// A null input, or a null or empty id on either side, fails validation. Names and
			// levels are not checked, and no output is set on failure.
			if(battleInfo != null && !string.IsNullOrEmpty(battleInfo.PlayerId) && !string.IsNullOrEmpty(battleInfo.EnemyId)){
				setValue("playerName", battleInfo.PlayerName);
				setValue("playerId", battleInfo.PlayerId);
				setValue("playerLevel", battleInfo.PlayerLevel);

				setValue("enemyName", battleInfo.EnemyName);
				setValue("enemyId", battleInfo.EnemyId);
				setValue("enemyLevel", battleInfo.EnemyLevel);
				SyncVia ("OnValid");
			} else {
				SyncVia("OnInvalid");
			}
		}
	}
}
