/*
 * Compares the incoming dialog result with checkResult and fires OnTrue on a match, otherwise
 * OnFalse.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.ui
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("result", AnchorType.Other)]
	[FlowgraphOutput("OnTrue", AnchorType.Event)]
	[FlowgraphOutput("OnFalse", AnchorType.Event)]
    [System.Serializable]
	public class IfDialogResult : Node
	{
		public DialogResult checkResult;

		public IfDialogResult() : base () {}

		public void Sync(){
			// The input is unboxed to int, so it must be a boxed int or int-based enum; null or
			// any other boxed type throws here.
			DialogResult result = (DialogResult)(int)getInputValue("result");
			if(checkResult == result){
				SyncVia("OnTrue");
			} else {
				SyncVia("OnFalse");
			}
		}

		public override string Title {
			get {
				return string.Format ("{0} [{1}]", base.Title, checkResult.ToString());
			}
		}
	}
}
