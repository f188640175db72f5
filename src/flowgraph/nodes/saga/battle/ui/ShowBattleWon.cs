/*
 * Graph node declaring a Sync input and an OnClose event output; only a constructor is defined.
 */
using UnityEngine;
using System;
using flowgraph;

namespace flowgraph.nodes.saga.battle.ui
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnClose", AnchorType.Event)]
	[System.Serializable]
    public class ShowBattleWon : Node
    {
		public ShowBattleWon()
		{
		}
    }
}
