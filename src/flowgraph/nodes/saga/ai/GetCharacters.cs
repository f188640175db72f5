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
		/// The characters output is never set.
		/// </summary>
		public void Sync() {
			SyncVia ("Sync");
		}
	}
}
