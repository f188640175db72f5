/*
 * Pass-through node: Sync forwards flow to its Sync output and does nothing else.
 */
using UnityEngine;
using System;

namespace flowgraph.nodes.saga.ui
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
    [System.Serializable]
	public class OnPause : Node
	{
		public OnPause() : base () {}

		public void Sync(){
			SyncVia("Sync");
		}
	}
}
