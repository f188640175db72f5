using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Advance the wave index and output its value or OnCompleted for the last wave
	/// </summary>
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("Sync")]
	[FlowgraphOutput("OnCompleted")]
	[FlowgraphOutput("waveIndex", AnchorType.Integer)]
	public class AdvanceWave : Node 
	{
		public void Sync () 
		{
			// The last wave index is weavesCount - 1, so with 3 waves and currentWave 2 this fires
			// OnCompleted without incrementing.
			if (BattleController.Instance.currentWave >= BattleController.Instance.battle.weavesCount - 1) {
				SyncVia ("OnCompleted");
			} else {
				// The index is raised before it is output, so waveIndex carries the new wave, e.g.
				// 0 becomes 1.
				BattleController.Instance.currentWave ++;
				setValue ("waveIndex", BattleController.Instance.currentWave);
				SyncVia ("Sync");
			}
		}
	}
}
