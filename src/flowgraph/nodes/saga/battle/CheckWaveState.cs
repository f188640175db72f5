/*
 * Reports the state of the current wave from the living units in occupied slots: OnWaveLost if no
 * friendly is alive, else OnWaveWon if no hostile is alive, else OnWaveRunning.
 */
using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Check if there should be another wave, finish the battle or continue normally
	/// </summary>
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("OnWaveWon", AnchorType.Event )]
	[FlowgraphOutput("OnWaveLost", AnchorType.Event )]
	[FlowgraphOutput("OnWaveRunning", AnchorType.Event )]
	public class CheckWaveState : Node 
	{

		public void Sync () 
		{
			BattleSlots friendlies = BattleController.Instance.AllSlots.AllNotEmpty().WithRelation(Relation.FRIENDLY).Alive();
			// Losing is tested first, so a wave in which both sides die together counts as lost.
			if (friendlies.Count == 0) {
				SyncVia ("OnWaveLost");
				return;
			}
			
			BattleSlots enemies = BattleController.Instance.AllSlots.AllNotEmpty().WithRelation(Relation.HOSTILE).Alive();
			if (enemies.Count == 0) {
				SyncVia ("OnWaveWon");
				return;
			}

			SyncVia ("OnWaveRunning");
			
		}
	}
}
