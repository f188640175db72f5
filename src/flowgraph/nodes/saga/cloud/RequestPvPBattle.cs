/*
 * Graph node that requests battle info between the invaderPlayerId and targetPlayerId inputs and
 * outputs it as battleInfo. It succeeds only when the reply is received, has a result, and that
 * result passes IsValidPvP.
 */
using UnityEngine;
using System;
using flowgraph;
using SimpleJSON;
using AE;

namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("targetPlayerId", AnchorType.String)]
	[FlowgraphInput("invaderPlayerId", AnchorType.String)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("battleInfo", AnchorType.Other)]
	public class RequestPvPBattle : Node
	{
		RequestPvABattleInfo request;

		public RequestPvPBattle() {}

		public void Sync()
		{
			start();
		}

		public override void start()
		{
			base.start();
			request = RequestPvABattleInfo.New(getInputString("invaderPlayerId", string.Empty), getInputString("targetPlayerId", string.Empty), OnRequestFinished, null);
		}


		private void OnRequestFinished( SagaRequest request )
		{
			if (isRunning)
			{
				end();
				RequestPvABattleInfo pvpInfo = request as RequestPvABattleInfo;
				// A missing result or another request type fails before the status is checked;
				// then a non-Received status fails, and a received result that is not valid PvP
				// also fails, so OnFinished needs all three checks to pass.
				if (pvpInfo!=null && pvpInfo.Result != null)
				{
					if (request.status != SagaRequest.Status.Received)
					{
						SyncVia("OnFailed");
					}
					else
					{
						if (pvpInfo.Result.IsValidPvP())
						{
							setValue( "battleInfo", pvpInfo.Result );
							SyncVia("OnFinished");
						}
						else
						{
							SyncVia("OnFailed");
						}
					}
				}
				else
				{
					SyncVia("OnFailed");
				}
			}
		}
	}
}
