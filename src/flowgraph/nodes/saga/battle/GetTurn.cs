using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Get the turn unit between friendly and hostile
	/// </summary>
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("OnHostile", AnchorType.Event )]
	[FlowgraphOutput("OnFriendly", AnchorType.Event )]
	public class GetTurn : Node 
	{	
		public void Sync () 
		{
			// Any turn value other than FRIENDLY is treated as hostile.
			if (BattleController.Instance.Turn == Relation.FRIENDLY) {
				SyncVia ("OnFriendly");
			} else {
				SyncVia ("OnHostile");
			}
		}
	}
}
