/*
 * Sets the battle's current turn to the configured relation, continues via Sync, then fires
 * OnFriendly or OnHostile for the turn just set.
 */
using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Change the turn unit between friendly and hostile
	/// </summary>
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("Sync")]
	[FlowgraphOutput("OnHostile", AnchorType.Event )]
	[FlowgraphOutput("OnFriendly", AnchorType.Event )]
	public class ChangeTurn : Node 
	{
		public Relation relation;
		
		public void Sync () 
		{
			BattleController.Instance.Turn = relation;
			SyncVia ("Sync");
			
			// Any relation other than FRIENDLY, not only HOSTILE, fires OnHostile.
			if (BattleController.Instance.Turn == Relation.FRIENDLY) {
				SyncVia ("OnFriendly");
			} else {
				SyncVia ("OnHostile");
			}
		}
	}
}
