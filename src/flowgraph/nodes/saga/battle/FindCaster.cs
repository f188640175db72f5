/*
 * Sync starts the node, and the next update searches the living units in occupied slots for a
 * caster of the configured relation. On success it outputs the caster and its active skill, tells
 * the battle handler, and fires OnFound; otherwise it fires OnNotFound.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("OnFound", AnchorType.Event )]
	[FlowgraphOutput("OnNotFound", AnchorType.Event )]
	[FlowgraphOutput("caster", AnchorType.Other )]
	[FlowgraphOutput("skill", AnchorType.Other )]
	public class FindCaster : Node 
	{
		public Saga.Common.Relation casterRelation;
		public bool anyIfNone = true;
		
		public void Sync () 
		{	
			start ();
		}

		public override void update ( float dt ) 
		{
			base.update ( dt );

			if ( isRunning ) {

				BattleSlots characters = BattleController.Instance.AllSlots.AllNotEmpty().Alive();
				BattleSlotBase caster = characters.FindCaster(casterRelation, anyIfNone);
				if (caster != null) {

					setValue ("caster", caster);
					setValue ("skill", caster.ActiveSkill);
					BattleHandler.Instance.callCasterSelected(caster);

					// The node ends before either event fires, so each Sync runs exactly one
					// search.
					end ();
					SyncVia ("OnFound");

				} else {

					end ();
					SyncVia ("OnNotFound");
				}
			}
		}

	}
}
