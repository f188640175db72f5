using UnityEngine;
using System;
using EventHandler = PanelPopUpHelper.PanelEventHandler;

namespace flowgraph.nodes.saga.ui {
	[System.Serializable]
    [FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("OnOpenned", AnchorType.Event)]
	[FlowgraphOutput("OnClosed", AnchorType.Event)]
	[FlowgraphOutput("OnResult", AnchorType.Event)]
	[FlowgraphOutput("result", AnchorType.Other)]
	public class Dialog : Node 
	{
		[HideInInspector]
		public PanelPopUpHelper panel;

		private PanelPopUpHelper popup;
		public string popUpId = string.Empty;

		public Dialog() : base () {}

		/// <summary>
		/// If no dialog matches popUpId, nothing is shown and no output fires, so the flow stops
		/// here.
		/// </summary>
		public void Sync() {

			popup = PanelManager.findAllDialogs(popUpId);
			// Handlers are attached before the dialog is shown, so the shown event is not missed.
			if (popup) {
				popup.OnPanelShown += OnShown;
				popup.OnPanelHidden += OnClosed;
				popup.OnPanelResult += OnResult;
				PanelManager.showAllDialogs (popUpId);
				start();
			} 

		} 

		void OnShown(){
			SyncVia ("OnOpenned");
		}

		/// <summary>
		/// end comes before the event so the handlers are detached before downstream nodes run.
		/// </summary>
		void OnClosed(){
			end();
			SyncVia ("OnClosed");
		}

		/// <summary>
		/// Called when a button is clicked on a dialog is displayed, this is where we call OnResult.
		/// </summary>
		void OnResult(DialogResult result){
			// result is set before the event fires so listeners can read it.
			setValue ("result", result);
			SyncVia ("OnResult");
		}

		public override void start () { 
			base.start ();
		}

		public override void end () { 
			base.end ();
			
			// If we didn't unregister these events when they're closed, the dialogs would send the HasFinished message several times.
			if (popup) {
				popup.OnPanelShown -= OnShown;
				popup.OnPanelHidden -= OnClosed;
				popup.OnPanelResult -= OnResult;
			}
		}

		/// <summary>
		/// We don't want this node to halt all flow while it is finished.
		/// </summary>
		/// <value>Return negative infinity so that the to max function in natural order uses the other flows progress.</value>
		public override float GetProgress ()
		{ 
			return float.NegativeInfinity;
		}
		
		public override string Title {
			get {
				return string.Format ("{0} [{1}]", base.Title, popUpId);
			}
		}
		
	}
}
