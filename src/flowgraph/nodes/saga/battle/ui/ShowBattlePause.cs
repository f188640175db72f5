/*
 * Graph node that, on Sync, passes control straight out through its OnClose event output.
 */
using UnityEngine;
using System;
using flowgraph;

namespace flowgraph.nodes.saga.battle.ui
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnClose", AnchorType.Event)]
	[System.Serializable]
	public class ShowBattlePause : Node
	{
		public ShowBattlePause() {}

		public void Sync()
		{
			SyncVia("OnClose");
		}
	}
}
