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
		/// Shows the network error pop-up (popup, else the one PanelManager knows) and waits for its
		/// result; without a pop-up nothing is shown and no output fires.
		/// </summary>
		public void Sync() {
			if (!popup) popup = PanelManager.findAllDialogs("popUpNetworkError") as UIPanelNetworkError;
			if (popup) {
				popup.OnPanelResult += OnResult;
				popup.show();
				start();
			}
		}

		public override void end () {
			base.end ();
			if (popup) popup.OnPanelResult -= OnResult;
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
