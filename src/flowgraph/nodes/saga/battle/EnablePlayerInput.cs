/*
 * Reactivates input layer 0, the layer DisablePlayerInput switches off, then continues via Sync.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("Sync")]
	public class EnablePlayerInput : Node 
	{
		public void Sync () 
		{
			InputLayers.setLayerActivity(0, true);
			SyncVia ("Sync");
		}
	}
}
