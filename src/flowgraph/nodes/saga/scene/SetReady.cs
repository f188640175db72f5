/*
 * Graph node that marks the current scene as ready, then passes Sync on.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.scene
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[System.Serializable]
	public class SetReady : Node
	{
		public SetReady() {}

		public void Sync()
		{
			IScene.CurrentScene.setReady();
			SyncVia("Sync");
		}
	}
}
