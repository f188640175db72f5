using UnityEngine;
using System;
using Saga;
using Saga.Common;
using Saga.Battle;

namespace flowgraph.nodes.saga.ai {
	#region Outpus:
	[System.Serializable]
	[FlowgraphInput("characters", AnchorType.Array)]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnInvalid", AnchorType.Event)]
	[FlowgraphOutput("OnValid", AnchorType.Event)]
	[FlowgraphOutput("character", AnchorType.Other)]
	#endregion
	public class Pick : Node {
		
		public Pick() : base () {}

		/// <summary>
		/// Always reports OnInvalid and never sets character.
		/// </summary>
		public void Sync() {
			SyncVia ("OnInvalid");
		}
	}
}
