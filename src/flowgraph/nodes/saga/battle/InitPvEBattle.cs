/*
 * Starts a PvE battle. A valid battleInfo input has its player id, quest ids, units and items
 * written to outputs and is handed to the controller. The controller's completion callback
 * initializes the player units and continues via Sync. Invalid input, or failed unit setup, marks
 * the battle scene ready and fires OnError.
 */
using UnityEngine;
using Saga;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// InitPvE battle: start the battle logic
	/// </summary>
	[FlowgraphNode("Init PvE battle")]
	[FlowgraphInput("Sync")]
	[FlowgraphInput("battleInfo", AnchorType.Other )]
	[FlowgraphOutput("Sync")]
	[FlowgraphOutput("OnError", AnchorType.Event )]
	[FlowgraphOutput("playerId", AnchorType.String )]
	[FlowgraphOutput("questId", AnchorType.String )]
	[FlowgraphOutput("encounterId", AnchorType.String )]
	[FlowgraphOutput("currentFloor", AnchorType.Integer )]
	[FlowgraphOutput("units", AnchorType.Array )]
	[FlowgraphOutput("items", AnchorType.Array )]
	public class InitPvEBattle : Node 
	{
		public void Sync () 
		{
			BattleInfo battle = getInputValue("battleInfo", null) as BattleInfo;
			if (isBattleValid (battle)) {
				setValue ( "playerId", battle.PlayerId.ToString() );
				setValue ( "questId", battle.MainQuestId.ToString() );
				// The encounterId output carries the battle's SubQuestId.
				setValue ( "encounterId", battle.SubQuestId.ToString() );
				setValue ( "units", battle.PlayerUnits );
				setValue ( "items", battle.PlayerItems );

				BattleController.Instance.setBattleInfo (battle, OnFinished);

			} else {

				//end battle scene load process
				if(BattleController.Instance != null &&
				   BattleController.Instance.GetComponent<BattleScene>() != null){
					// Marking the scene ready ends its load process even though the battle did not
					// start.
					BattleController.Instance.GetComponent<BattleScene>().setReady();
				}
				SyncVia( "OnError" );
			}
		}

		void OnFinished()
		{
			if (!BattleController.Instance.InitializePlayerUnits()) {

				//end battle scene load process
				if(BattleController.Instance != null &&
				   BattleController.Instance.GetComponent<BattleScene>() != null){
					BattleController.Instance.GetComponent<BattleScene>().setReady();
				}
				SyncVia( "OnError" );

			} else {

				SyncVia ("Sync");

			}
		}

		/// <summary>
		/// A battle is valid when the info is non-null, has a player id and at least one player
		/// unit, and has a non-null item list, which may be empty.
		/// </summary>
		bool isBattleValid(BattleInfo battleInfo){

			if (battleInfo == null) {
				return false;
			}

			if (string.IsNullOrEmpty(battleInfo.PlayerId)) {
				return false;
			} 

			if (battleInfo.PlayerUnits == null) {
				return false;
			}

			if (battleInfo.PlayerUnits.Count == 0) {
				return false;
			}

			if (battleInfo.PlayerItems == null) {
				return false;
			}
			
			return true;
		}
	}
}
