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
	public class RefineLowHealth : Node {
		public RefineLowHealth() : base () {}

        /// <summary>
        /// Fires "Sync", which is not a declared output, and no filtering happens.
        /// </summary>
        public void Sync(){
			SyncVia("Sync");
		}
	}
}
