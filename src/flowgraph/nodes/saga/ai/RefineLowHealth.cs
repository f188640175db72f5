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
		public float threshold = 0.5f;

		public RefineLowHealth() : base () {}

        /// <summary>
        /// Keeps the characters whose health is below threshold (a share) of their full health:
        /// outputs them and fires OnFound, or OnNotFound when none is left.
        /// </summary>
        public void Sync(){
			BattleSlots characters = (getInputValue("characters") as BattleSlots).LowHealth(threshold);
			setValue("characters", characters);
			SyncVia(characters.Count > 0 ? "OnFound" : "OnNotFound");
		}
	}
}
