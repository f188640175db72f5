/*
 * Shows the battle panel's victory screen and keeps the node running until the panel calls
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
	public class ShowVictory : Node {
		public ShowVictory() : base () {}

		public void Sync(){
            start();
			BattleController.Instance.battlePanel.showVictory(OnFinished);
		}

        private void OnFinished(){
            end();
            SyncVia("OnFinished");
        }
	}
}
