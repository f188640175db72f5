/*
 * Graph node that branches on where the game runs: OnEditor inside the Unity editor, OnApplication
 * in a built player.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.battle.panel
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnEditor", AnchorType.Event)]
	[FlowgraphOutput("OnApplication", AnchorType.Event)]
	[System.Serializable]
	public class IsEditor : Node
	{
		public IsEditor() {}

		public void Sync()
		{
			if (Application.isEditor)
				SyncVia("OnEditor");
			else
				SyncVia("OnApplication");
		}
	}
}
