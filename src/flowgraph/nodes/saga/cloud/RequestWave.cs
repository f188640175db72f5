/*
 * Graph node that requests one wave's monsters for the playerId, questId, encounterId, floorIndex
 * and waveIndex inputs. On a received reply it outputs the monster list along with the isLast and
 * isBoss flags, then leaves through OnFinished; any other status leaves through OnFailed.
 */
using UnityEngine;
using System;
using flowgraph;
using SimpleJSON;
using AE;

namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("isLast", AnchorType.Bool)]
	[FlowgraphInput("isBoss", AnchorType.Bool)]
	[FlowgraphInput("playerId", AnchorType.String)]
	[FlowgraphInput("questId", AnchorType.String)]
	[FlowgraphInput("encounterId", AnchorType.String)]
	[FlowgraphInput("floorIndex", AnchorType.Integer)]
	[FlowgraphInput("waveIndex", AnchorType.Integer)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("isLast", AnchorType.Bool)]
	[FlowgraphOutput("isBoss", AnchorType.Bool)]
	[FlowgraphOutput("monsters", AnchorType.Array)]
    public class RequestWave : Node
    {
		RequestWaveInfo request;

		public RequestWave() {}

		public void Sync()
		{
			start();
		}

		public override void start()
		{
			// Inputs are read once here; unlinked strings become empty and indices become 0, so an
			// unlinked waveIndex requests wave 0.
			request = RequestWaveInfo.New(getInputString("playerId", string.Empty), getInputString("questId", string.Empty), getInputString("encounterId", string.Empty), getInputInt("floorIndex", 0), getInputInt("waveIndex", 0), OnRequestFinished, null);
			base.start();
		}


		private void OnRequestFinished( SagaRequest request )
		{
			if (isRunning)
			{
				end();
				// Anything but Received counts as failure, and no outputs are set then.
				if (request.status != SagaRequest.Status.Received)
				{
					SyncVia("OnFailed");
				}
				else
				{
					// The isLast and isBoss outputs pass on the node's inputs (false when unlinked).
					MonsterList monsters = (request as RequestWaveInfo).Result.Monsters;
					setValue("monsters", monsters);
					setValue("isLast", getInputValue("isLast", false));
					setValue("isBoss", getInputValue("isBoss", false));
					SyncVia("OnFinished");
				}
			}
		}
    }
}
