/*
 * Sync starts the node, and the next update does the work once: it ends the node, lowers the
 * cooldown of every living unit in an occupied slot with the configured relation, and continues
 * via Sync.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Decrease the cooldown of every living unit with the given relation
	/// </summary>
	[System.Serializable]
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("Sync")]
	public class DecreaseCooldown : Node 
	{
		public Saga.Common.Relation relation;

		public void Sync () 
		{
			start ();
		}

		public override void update ( float dt ) 
		{
			base.update ( dt );
			
			if ( isRunning ) {
				
				end ();
				
				GameConsole.Log ("Decreasing cooldown for " + relation.ToString ());
				
				BattleSlots slots = BattleController.Instance.AllSlots.AllNotEmpty().Alive().WithRelation(relation);
				foreach (BattleSlotBase slot in slots) {

					// A charged slot is allowed to apply its charge again before its cooldown
					// drops.
					if (slot.IsCharged) {
						slot.CanApplyCharge = true;
					}

					slot.decreaseCooldown();
				}

				SyncVia ("Sync");
			}
		}
	}
}
