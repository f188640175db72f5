/*
 * Graph node that delays its Sync signal by one update: Sync starts the node, and the next update
 * ends it and passes Sync on.
 */
using UnityEngine;
using System;
using flowgraph;
using SimpleJSON;

namespace flowgraph.nodes.common
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
    [System.Serializable]
    public class WaitOneFrame : Node
    {
		public WaitOneFrame() { }
		public void Sync()
		{
			start();
		}
		public override void update( float dt )
		{
			base.update( dt );
			if (isRunning)
			{
				end();
				SyncVia("Sync");
			}
		}
    }
}
