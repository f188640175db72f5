/*
 * Graph node that outputs the stored player id as a string and leaves through OnSuccess, or logs
 * an error and leaves through OnFailed when that id text is empty.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.data
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnSuccess", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("playerId", AnchorType.String)]
	[System.Serializable]
	public class GetPlayerId : Node
    {
		public GetPlayerId() {}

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
				UnityEngine.Debug.LogError("Player id is NULL");
				SyncVia("OnFailed");
			}
		}
    }
}
