using UnityEngine;
using System;
using EventHandler = PanelPopUpHelper.PanelEventHandler;

namespace flowgraph.nodes.saga.ui
{
	/// <summary>
	/// Wraps a panel that has data inputs ans some output that might have to be displayed on the panel.
	/// </summary>
    [FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("OnOpenned", AnchorType.Event)]
	[FlowgraphOutput("OnClosed", AnchorType.Event)]
	[FlowgraphOutput("result", AnchorType.Other)]
    [System.Serializable]
    public class Panel : Node 
	{				
		[HideInInspector]
		public PanelPopUpHelper panel;
		public string popUpId = string.Empty;

        public Panel() : base () {}

        /// <summary>
        /// Shows the dialogs for popUpId, then finishes on the next update.
        /// </summary>
        public void Sync() {
			panel = PanelManager.findAllDialogs(popUpId);
			if (panel) panel.OnPanelHidden += OnClosed;
			PanelManager.showAllDialogs(popUpId);
            start();
        }

		public override string Title {
			get {
				return base.Title+" ["+popUpId+"]";
			}
		}
		
		void OnShown(){
  	    }		
		
		void OnClosed(){
			panel.OnPanelHidden -= OnClosed;
			setValue ("result", panel.result);
			SyncVia ("OnClosed");
		}
		
		public override void start () { 
			base.start ();
		}
		
		public override void end () { 
			base.end ();
		}

		public override void update (float dt)
		{
			base.update (dt);
			// OnOpenned fires one frame after Sync, whether or not the panel has actually
			// appeared.
			if(isRunning){
				end ();
				SyncVia ("OnOpenned");
			}
		}
		
		/// <summary>
		/// We don't want this node to halt all flow while it is finished.
		/// </summary>
		/// <value>Return negative infinity so that the to max function in natural order uses the other flows progress.</value>
		public override float GetProgress ()
		{ 
			// Negative infinity drops out of a max, so this node never holds back the combined
			// progress.
			return float.NegativeInfinity;
		}
		
	}
}
