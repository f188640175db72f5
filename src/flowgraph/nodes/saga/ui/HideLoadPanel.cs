/*
 * Hides the loading panel only when one is current, and passes flow on through Sync either way.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.ui
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	public class HideLoadPanel : Node
	{
		public HideLoadPanel() : base () {}

		public void Sync(){
			if(UILoadPanel.Current){
				UILoadPanel.Hide();
			}
			SyncVia("Sync");
		}
	}
}
