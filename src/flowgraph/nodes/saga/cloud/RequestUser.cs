using UnityEngine;
using System;
using flowgraph;
using SimpleJSON;
using AE;

namespace flowgraph.nodes.saga.cloud
{
	/// <summary>
	/// Graph node for a user lookup; its Sync always leaves through OnFailed.
	/// </summary>
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("userName", AnchorType.String)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("userName", AnchorType.String)]
	[FlowgraphOutput("userId", AnchorType.String)]
    public class RequestUser : Node
    {
		public RequestUser() {}

		public void Sync()
		{
            SyncVia("OnFailed");
		}
    }
}
