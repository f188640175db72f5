/*
 * Graph node that asks the server for a player by the userId input. When the request is received,
 * it outputs the player id, an avatar URL and the player's level before OnFinished; any other
 * status leaves through OnFailed.
 */
using UnityEngine;
using System;
using flowgraph;
using SimpleJSON;
using AE;
using Saga;


namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphInput("userId", AnchorType.String)]
	[FlowgraphOutput("playerId", AnchorType.String)]
	[FlowgraphOutput("playerAvatarUrl", AnchorType.String)]
	[FlowgraphOutput("playerLevel", AnchorType.Integer)]
    public class RequestPlayerInfoByUserId : Node
    {
		private RequestPlayer request;
		public RequestPlayerInfoByUserId() {}

		public void Sync()
		{
			start();
		}

		public override void start()
		{
			base.start();
			request = RequestPlayer.New( getInputString("userId", null), OnRequestFinished, null );
		}

		private void OnRequestFinished( SagaRequest request )
		{
			if (isRunning)
			{
				end();
				// Any status other than Received counts as failure, and no outputs are set then.
				if (request.status != SagaRequest.Status.Received)
				{
					SyncVia("OnFailed");
				}
				else
				{
					// The player and the id are both read from the finished request, cast to
					// RequestPlayer.
					Saga.Database.Entities.Player player = (request as RequestPlayer).Result;
					setValue( "playerId", (request as RequestPlayer).PlayerId );
					setValue( "playerAvatarUrl", "http://google.images.com" );
					setValue( "playerLevel", player.Level );
					SyncVia("OnFinished");
				}
			}
		}
    }
}
