/*
 * Graph node that branches to OnLoaded or OnNotLoaded on a local loaded flag, which Sync sets to
 * true just before the test.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.battle.panel
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnLoaded", AnchorType.Event)]
	[FlowgraphOutput("OnNotLoaded", AnchorType.Event)]
	[System.Serializable]
	public class IsLoaded : Node
	{
		public IsLoaded() {}

		public void Sync()
		{
			bool loaded = true;
			if (loaded)
				SyncVia("OnLoaded");
			else
				SyncVia("OnNotLoaded");
		}
	}
}
