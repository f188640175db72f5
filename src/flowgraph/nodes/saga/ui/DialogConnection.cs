using UnityEngine;
using System;
using EventHandler = PanelPopUpHelper.PanelEventHandler;

namespace flowgraph.nodes.saga.ui
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnRetry", AnchorType.Event)]
	[FlowgraphOutput("OnRestart", AnchorType.Event)]
	public class DialogConnection : Node
	{
		[HideInInspector]
		public UIPanelNetworkError popup;

		public DialogConnection() : base () {}

		/// <summary>
		/// Does nothing and fires no output; OnResult is never subscribed here.
		/// </summary>
		public void Sync() {
		}

		void OnResult(DialogResult result){
			end ();
			// Cancel leads to restart and Ok to retry; any other result ends the node silently.
			if (result == DialogResult.Cancel) {
				SyncVia ("OnRestart");
			} else if (result == DialogResult.Ok) {
				SyncVia ("OnRetry");
			}
		}
		
	}
}
