/*
 * Graph node that declares a Sync input with OnOk and OnRestart event outputs; only its
 * constructor is defined.
 */
using UnityEngine;
using System;
using flowgraph;

namespace flowgraph.nodes.saga.battle.ui
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnOk", AnchorType.Event)]
	[FlowgraphOutput("OnRestart", AnchorType.Event)]
	[System.Serializable]
	public class ShowBattleLost : Node
    {
		public ShowBattleLost() {}
    }
}
