/*
 * Graph node that sets the battle panel's turn display to the side in the serialized relation
 * field, then passes Sync on.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.battle.panel
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[System.Serializable]
	public class SetMode : Node
	{
		[SerializeField]
		public Saga.Common.Relation relation;

		public SetMode() {}

		public void Sync()
		{
			BattleController.Instance.battlePanel.setTurn(relation);
			SyncVia("Sync");
		}
	}
}
