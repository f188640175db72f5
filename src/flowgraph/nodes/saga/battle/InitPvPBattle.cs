/*
 * Starts a PvP battle in the same way as the PvA node. On completion it also decides who moves
 * first: the local player starts when their id matches the first pvpData entry.
 */
using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// InitPvP battle: start battle mode
	/// </summary>
	[FlowgraphNode("Init PvP battle")]
	[FlowgraphInput("Sync")]
	[FlowgraphInput("battleInfo", AnchorType.Other )]
	[FlowgraphOutput("Sync")]
	[FlowgraphOutput("playerUnits", AnchorType.Array )]
	[FlowgraphOutput("playerItems", AnchorType.Array )]
	[FlowgraphOutput("enemyUnits", AnchorType.Array )]
	[FlowgraphOutput("enemyItems", AnchorType.Array )]
	public class InitPvPBattle : Node 
	{
		public void Sync () 
		{
			BattleInfo battle = getInputValue("battleInfo", null) as BattleInfo;
			setValue ( "playerUnits", battle.PlayerUnits );
			setValue ( "playerItems", battle.PlayerItems );
			setValue ( "enemyUnits", battle.EnemyUnits );
			setValue ( "enemyItems", battle.EnemyItems );

			BattleController.Instance.setBattleInfo (battle, OnFinished);
		}

		void OnFinished()
		{
			// The input is read again here because this callback runs later and keeps no reference
			// from Sync.
			var battle = getInputValue("battleInfo", null) as BattleInfo;

			if (!BattleController.Instance.InitializePlayerUnits()) {
				Debug.LogError("Error initializing player units!");
			}
			
			if(!BattleController.Instance.InitializeEnemyUnits()){
				Debug.LogError("Error initializing enemy units!");
			}

			// For example, if pvpData[0].playerId equals this player's id the turn becomes
			// FRIENDLY, otherwise HOSTILE. pvpData needs at least one entry.
			bool isHost = battle.pvpData[0].playerId == battle.PlayerId.ToString();
			Debug.Log ("IS HOST = " + isHost);
			BattleController.Instance.Turn = isHost ? Relation.FRIENDLY : Relation.HOSTILE;

			SyncVia ("Sync");
		}
	}
}
