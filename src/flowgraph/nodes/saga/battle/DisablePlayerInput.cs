/*
 * Deactivates input layer 0, then continues via Sync in the same call.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	[FlowgraphOutput("Sync")]
	[FlowgraphInput("Sync")]
	public class DisablePlayerInput : Node 
	{
		public void Sync () 
		{
			InputLayers.setLayerActivity(0, false);
			SyncVia ("Sync");
		}
	}
}
