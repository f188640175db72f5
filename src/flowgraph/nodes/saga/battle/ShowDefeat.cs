/*
 * Shows the battle panel's defeat screen and keeps the node running until the panel calls
 * OnFinished, which ends the node and fires OnFinished.
 */
using UnityEngine;
using System;
using Saga.Common;
using Saga.Battle;


namespace flowgraph.nodes.saga.battle {
    [System.Serializable]
    [FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	public class ShowDefeat : Node {

		public ShowDefeat() : base () {
        }

		public void Sync(){
            this.start();
            BattleController.Instance.battlePanel.showDefeat(OnFinished);
		}

        private void OnFinished() {
            end();
            SyncVia("OnFinished");
        }
		
	}
}
