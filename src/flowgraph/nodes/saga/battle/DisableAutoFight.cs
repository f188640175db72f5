/*
 * Turns the battle panel's autofight off, then continues via Sync in the same call.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	[FlowgraphOutput("Sync")]
	[FlowgraphInput("Sync")]
	public class DisableAutoFight : Node 
	{
		public void Sync () 
		{
			BattleController.Instance.battlePanel.setAutofightValue (false);
			SyncVia ("Sync");
		}
	}
}
