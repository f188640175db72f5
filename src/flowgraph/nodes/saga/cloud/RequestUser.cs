using UnityEngine;
using System;
using flowgraph;
using SimpleJSON;
using AE;

namespace flowgraph.nodes.saga.cloud
{
	/// <summary>
	/// Graph node that looks up a user by name and outputs the name and user id; a name that no
	/// player has leaves through OnFailed.
	/// </summary>
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("userName", AnchorType.String)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("userName", AnchorType.String)]
	[FlowgraphOutput("userId", AnchorType.String)]
    public class RequestUser : Node
    {
		private string userName;
		public RequestUser() {}

		public void Sync()
		{
			start();
			userName = getInputString("userName", null);
			RequestPlayer.ByName( userName, OnRequestFinished );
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
					setValue( "userName", userName );
					setValue( "userId", (request as RequestPlayer).Result.Id );
					SyncVia("OnFinished");
				}
			}
		}
    }
}
