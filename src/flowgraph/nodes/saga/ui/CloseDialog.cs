/*
 * Closes every dialog that PanelManager matches to popUpId, then passes flow on; the title is the
 * base title followed by popUpId in brackets.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.ui {
    [FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("Sync", AnchorType.Default)]
    [System.Serializable]
    public class CloseDialog : Node {
        public string popUpId = string.Empty;

        public CloseDialog() : base() { }

        public void Sync() {
			PanelManager.closeAllDialogs (popUpId);
            SyncVia("Sync");
		} 

		public override string Title {
			get {
				return string.Format ("{0} [{1}]", base.Title, popUpId);
			}
		}
    }
}
