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
        /// Fires "Sync", which is not among the declared outputs; OnFound and OnNotFound never
        /// fire.
        /// </summary>
        public void Sync(){
			SyncVia("Sync");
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
