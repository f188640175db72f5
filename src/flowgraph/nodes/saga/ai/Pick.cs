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
		/// Outputs the first of the characters through character and fires OnValid; with none it
		/// fires OnInvalid.
		/// </summary>
		public void Sync() {
			BattleSlots characters = getInputValue ("characters") as BattleSlots;
			if (characters == null || characters.Count == 0) {
				SyncVia ("OnInvalid");
				return;
			}
			setValue ("character", characters[0]);
			SyncVia ("OnValid");
		}
	}
}
