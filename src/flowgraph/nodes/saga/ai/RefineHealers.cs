using UnityEngine;
using System;
using Saga;
using Saga.Common;
using Saga.Battle;

namespace flowgraph.nodes.saga.ai {
	#region Outpus:
    [FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("characters", AnchorType.Array)]
    [FlowgraphOutput("OnFound", AnchorType.Event)]
    [FlowgraphOutput("OnNotFound", AnchorType.Event)]
	[FlowgraphOutput("characters", AnchorType.Array)]
	#endregion
	[System.Serializable]
	public class RefineHealers : Node {
        public RefineHealers() : base () {}

		/// <summary>
		/// Fires "Sync", which is not a declared output, and no filtering happens.
		/// </summary>
		public void Sync() {
			SyncVia ("Sync");
		}
	}
}
