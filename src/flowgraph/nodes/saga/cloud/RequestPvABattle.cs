/*
 * Graph node that requests battle info for the playerId input, passing an empty second id. On a
 * received reply it outputs the info as battleInfo before OnFinished; other statuses go to
 * OnFailed.
 */
using UnityEngine;
using System;
using flowgraph;
using SimpleJSON;
using AE;

namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("playerId", AnchorType.String)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("battleInfo", AnchorType.Other)]
    public class RequestPvABattle : Node
    {
		RequestPvABattleInfo request;

		public RequestPvABattle() {}

		public void Sync()
		{
			start();
		}

		public override void start()
		{
			base.start();
			// An unlinked playerId input sends an empty string.
			request = RequestPvABattleInfo.New(getInputString("playerId", string.Empty), string.Empty, OnRequestFinished, null);
		}


		private void OnRequestFinished( SagaRequest request )
		{
			if (isRunning)
			{
				end();
				if (request.status != SagaRequest.Status.Received)
				{
					SyncVia("OnFailed");
				}
				else
				{
					setValue( "battleInfo", (request as RequestPvABattleInfo).Result );
					SyncVia("OnFinished");
				}
			}
		}
    }
}
