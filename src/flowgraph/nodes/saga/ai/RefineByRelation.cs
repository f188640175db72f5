using UnityEngine;
using System;
using Saga;
using Saga.Common;
using Saga.Battle;

namespace flowgraph.nodes.saga.ai
{
	#region Outpus:
	[FlowgraphInput("characters", AnchorType.Array)]
    [FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("OnFound", AnchorType.Event)]
    [FlowgraphOutput("OnNotFound", AnchorType.Event)]
	[FlowgraphOutput("characters", AnchorType.Array)]
	#endregion
	[System.Serializable]
	public class RefineByRelation : Node
    {
        public Relation Relation;

        public RefineByRelation() : base () {}

        /// <summary>
        /// Keeps the characters of the node's relation: outputs them and fires OnFound, or
        /// OnNotFound when none is left.
        /// </summary>
        public void Sync(){
			BattleSlots characters = (getInputValue("characters") as BattleSlots).WithRelation(Relation);
			setValue("characters", characters);
			SyncVia(characters.Count > 0 ? "OnFound" : "OnNotFound");
		}

		#region override
		public override string Title {
			get {
				// The relation is added to the title so graph nodes can be told apart.
				return base.Title+":"+Relation.ToString();
			}
		}
		
		#endregion
	}
}
