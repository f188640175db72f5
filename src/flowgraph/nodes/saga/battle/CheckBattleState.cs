/*
 * Decides the battle outcome from the living units in occupied slots: no living friendly fires
 * OnBattleLost, otherwise no living hostile fires OnBattleWon, otherwise OnBattleRunning.
 */
using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Check if there should be another wave, finish the battle or continue normally
	/// </summary>
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("OnBattleWon", AnchorType.Event )]
	[FlowgraphOutput("OnBattleLost", AnchorType.Event )]
	[FlowgraphOutput("OnBattleRunning", AnchorType.Event )]
	public class CheckBattleState : Node 
	{

		public void Sync () 
		{
			BattleSlots friendlies = BattleController.Instance.AllSlots.AllNotEmpty().WithRelation(Relation.FRIENDLY).Alive();
			// Friendlies are checked first, so when both sides are wiped out together the battle
			// counts as lost.
			if (friendlies.Count == 0) {
				SyncVia ("OnBattleLost");
				return;
			}

			BattleSlots enemies = BattleController.Instance.AllSlots.AllNotEmpty().WithRelation(Relation.HOSTILE).Alive();
			if (enemies.Count == 0) {
				SyncVia ("OnBattleWon");
				return;
			}

			SyncVia ("OnBattleRunning");

		}
	}
}
