/*
 * Graph node that flips the battle panel's auto-fight setting each time Sync arrives, then passes
 * Sync on.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.battle.panel
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[System.Serializable]
	public class ToggleAutoFight : Node
	{
		public ToggleAutoFight() {}

		public void Sync()
		{
			BattleController.Instance.battlePanel.toggleAutofightValue();
			SyncVia("Sync");
		}
	}
}
