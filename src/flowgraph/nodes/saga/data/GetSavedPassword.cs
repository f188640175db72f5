/*
 * Graph node that outputs the stored player id text on its playerId output and takes OnSuccess, or
 * takes OnFailed without setting the output when that text is empty.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.data
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnSuccess", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("playerId", AnchorType.Other)]
	[System.Serializable]
	public class GetSavedPassword : Node
	{
		public GetSavedPassword() {}

		public void Sync()
		{
			string playerId = PlayerInfo.sharedInstance.playerId.ToString();
			
			if (!string.IsNullOrEmpty(playerId))
			{
				setValue("playerId", playerId);
				SyncVia("OnSuccess");
			}
			else
			{
				SyncVia("OnFailed");
			}
		}
	}
}
