/*
 * Writes ratio to the current loading panel's progress bar when a panel is current, then passes
 * flow on through Sync either way.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.ui
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	public class SetUILoadPanelProgress : Node
	{
		public float ratio;
		
		public SetUILoadPanelProgress() : base () {}

		public void Sync(){
			if(UILoadPanel.Current){
				UILoadPanel.Current.progressBar.setValue(ratio);
			}
			SyncVia("Sync");
		}
	}
}
