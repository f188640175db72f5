/*
 * Graph node that reports the battle controller's current turn to the battle handler's
 * turn-started call, then passes Sync straight on.
 */
using UnityEngine;
using flowgraph;
using SimpleJSON;
namespace flowgraph.nodes.saga.battle.events
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
    [System.Serializable]
    public class SendTurnStarted : Node
    {
		public SendTurnStarted() {}

		public void Sync()
		{
			BattleHandler.Instance.callTurnStarted(BattleController.Instance.Turn);
			SyncVia("Sync");
		}
    }
}
