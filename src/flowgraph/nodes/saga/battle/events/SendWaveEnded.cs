/*
 * Graph node that reports a wave's end to the battle handler for the side set in the serialized
 * relation field, then passes Sync on.
 */
using UnityEngine;
using flowgraph;
using SimpleJSON;
namespace flowgraph.nodes.saga.battle.events
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
    [System.Serializable]
    public class SendWaveEnded : Node
    {
		[SerializeField]
		public Saga.Common.Relation relation;

		public SendWaveEnded() {}

		public void Sync()
		{
			BattleHandler.Instance.callWaveEnded( relation );
			SyncVia("Sync");
		}
    }
}
