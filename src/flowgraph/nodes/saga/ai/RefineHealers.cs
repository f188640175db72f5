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
		/// Keeps the characters with a healing skill: outputs them and fires OnFound, or
		/// OnNotFound when none is left.
		/// </summary>
		public void Sync() {
			BattleSlots characters = (getInputValue("characters") as BattleSlots).Healers();
			setValue("characters", characters);
			SyncVia(characters.Count > 0 ? "OnFound" : "OnNotFound");
		}
	}
}
