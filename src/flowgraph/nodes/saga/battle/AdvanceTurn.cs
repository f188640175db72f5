/*
 * Flips the battle turn between FRIENDLY and HOSTILE, then fires Sync before the side-specific
 * event.
 */
using UnityEngine;
using Saga.Common;
using Saga.Battle;

namespace flowgraph.nodes.saga.battle {
	[FlowgraphNode("Advance turn")]
    [FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("OnFriendly", AnchorType.Event)]
    [FlowgraphOutput("OnHostile", AnchorType.Event)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
    public class AdvanceTurn : Node {
		public AdvanceTurn() : base () {}

		public void Sync(){
			// Any value other than FRIENDLY becomes FRIENDLY; e.g. FRIENDLY becomes HOSTILE, after
			// which Sync fires and then OnHostile.
			BattleController.Instance.Turn = (BattleController.Instance.Turn == Relation.FRIENDLY) ? Relation.HOSTILE : Relation.FRIENDLY;
			SyncVia("Sync");

			if(BattleController.Instance.Turn == Relation.FRIENDLY){
				SyncVia("OnFriendly");	
			} else {
				SyncVia("OnHostile");
			}
		}
	}
}
