/*
 * Routes the graph by battle mode. The battleInfo input, or the controller's current battle when
 * that input is missing, is passed through as an output. The node then fires OnPVE, OnPVA or
 * OnPVP, or OnError when there is no battle or the mode is any other value.
 */
using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Simple node to read the battle mode
	/// </summary>
	[FlowgraphNode("Get battle mode")]
	[FlowgraphInput("Sync")]
	[FlowgraphInput("battleInfo", AnchorType.Other )]
	[FlowgraphOutput("Sync")]
	[FlowgraphOutput("OnError", AnchorType.Event )]
	[FlowgraphOutput("OnPVE", AnchorType.Event )]
	[FlowgraphOutput("OnPVA", AnchorType.Event )]
	[FlowgraphOutput("OnPVP", AnchorType.Event )]
	[FlowgraphOutput("battleInfo", AnchorType.Other )]

	public class GetBattleMode : Node 
	{

		public void Sync () 
		{
			BattleInfo battle = getInputValue("battleInfo", null) as BattleInfo;
			if (battle == null) {
				//fallback to current battle
				battle = BattleController.Instance.battle;
			}

			// Set before the null check, so downstream nodes read a null battleInfo when OnError
			// fires for a missing battle.
			setValue ("battleInfo", battle);

			if (battle != null) {

				GameConsole.Log ("Battle Info Mode: " + battle.mode.ToString ());

				if (battle.mode == BattleMode.PVE) {
					SyncVia ("OnPVE");
				} else if (battle.mode == BattleMode.PVA) {
					SyncVia ("OnPVA");
				} else if (battle.mode == BattleMode.PVP) {
					SyncVia ("OnPVP");
				} else {
					SyncVia ("OnError");
				}

			} else {
				SyncVia ("OnError");
			}
		}
	}
}
