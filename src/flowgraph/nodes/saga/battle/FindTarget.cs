/*
 * Sync starts the node, and the next update picks a target for the unit on the Unit input. On
 * success it passes the caster, the target and the incoming skill on through its outputs and fires
 * OnFound. A missing unit or no target fires OnNotFound.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("OnFound", AnchorType.Event )]
	[FlowgraphOutput("OnNotFound", AnchorType.Event )]
	[FlowgraphInput("Unit", AnchorType.Other )]
	[FlowgraphInput("skill", AnchorType.Other )]
	[FlowgraphOutput ("caster", AnchorType.Other )]
	[FlowgraphOutput ("target", AnchorType.Other )]
	[FlowgraphOutput ("skill", AnchorType.Other )]
	public class FindTarget : Node 
	{
		public bool anyIfNone = true;
		
		public void Sync () 
		{
			start ();
		}
		
		public override void update ( float dt ) 
		{
			base.update ( dt );
			
			if ( isRunning ) {

				// Ending first means each Sync triggers exactly one lookup, whichever event
				// follows.
				end ();

				BattleSlotBase unit = getInputValue ("Unit", null) as BattleSlotBase;
				if (unit != null) {

					// The skill is only forwarded and plays no part in the search; it may be null.
					SkillInfo skill = getInputValue ("skill", null) as SkillInfo;

					GameConsole.Log ("FIND TARGET:");
					BattleSlotBase target = BattleController.Instance.AllSlots.FindSelectedTarget (unit, anyIfNone);

					if (target != null) {

						setValue ("caster", unit);
						setValue ("target", target);
						setValue ("skill", skill);

						SyncVia ("OnFound");

					} else {
						SyncVia ("OnNotFound");
					}

				} else {
					GameConsole.LogError("GRAPH:FINDTARGET caster unit is null!");
					SyncVia("OnNotFound");
				}
			}
		}
	}
}
