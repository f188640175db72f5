/*
 * Graph node that hides the loading panel, then passes Sync straight on.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.scene
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[System.Serializable]
	public class HideLoader : Node
	{
		public HideLoader() {}

		public void Sync()
		{
			UILoadPanel.Hide();
			SyncVia("Sync");
		}
	}
}
