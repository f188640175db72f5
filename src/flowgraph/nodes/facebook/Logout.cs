/*
 * Pass-through node: Sync only forwards flow to its Sync output, with no other effect.
 */
using UnityEngine;

namespace flowgraph.nodes.facebook
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	public class Logout : Node
	{
		public Logout() : base () {}

		public void Sync() {
			SyncVia ("Sync");
		}
	}
}
