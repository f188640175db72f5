using UnityEngine;
using System;
using Saga.Common;
using Saga.Battle;

namespace flowgraph.nodes.saga.ai
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[FlowgraphOutput("characters", AnchorType.Array)]
	public class GetCharacters : Node
	{
		public GetCharacters() : base () {}

		/// <summary>
		/// Outputs every living character on the battlefield through characters.
		/// </summary>
		public void Sync() {
			setValue ("characters", BattleController.Instance.AllSlots.AllNotEmpty().Alive());
			SyncVia ("Sync");
		}
	}
}
