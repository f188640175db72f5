/*
 * Starts a PvA battle. The player and enemy units and items from the battleInfo input go to
 * outputs, and the controller is given the battle. Its completion callback then initializes both
 * sides and continues via Sync.
 */
using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// InitPvA battle: start battle mode
	/// </summary>
	[FlowgraphNode("Init PvA battle")]
	[FlowgraphInput("Sync")]
	[FlowgraphInput("battleInfo", AnchorType.Other )]
	[FlowgraphOutput("Sync")]
	[FlowgraphOutput("playerUnits", AnchorType.Array )]
	[FlowgraphOutput("playerItems", AnchorType.Array )]
	[FlowgraphOutput("enemyUnits", AnchorType.Array )]
	[FlowgraphOutput("enemyItems", AnchorType.Array )]
	public class InitPvABattle : Node 
	{
		public void Sync () 
		{
			BattleInfo battle = getInputValue("battleInfo", null) as BattleInfo;
			setValue ( "playerUnits", battle.PlayerUnits );
			setValue ( "playerItems", battle.PlayerItems );
			setValue ( "enemyUnits", battle.EnemyUnits );
			setValue ( "enemyItems", battle.EnemyItems );

			// Sync does not fire here; flow resumes only when the controller calls OnFinished.
			BattleController.Instance.setBattleInfo (battle, OnFinished);
		}

		void OnFinished()
		{
			// A failure is logged but does not stop the flow; Sync fires either way.
			if (!BattleController.Instance.InitializePlayerUnits()) {
				Debug.LogError("Error initializing player units!");
			}
			
			if(!BattleController.Instance.InitializeEnemyUnits()){
				Debug.LogError("Error initializing enemy units!");
			}

			SyncVia ("Sync");
		}
	}
}
