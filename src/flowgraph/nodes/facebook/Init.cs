/*
 * Graph node for an init step whose Sync fires OnFailed on every call; OnSuccess is declared but
 * not fired here.
 */
using UnityEngine;

namespace flowgraph.nodes.facebook
{
	[System.Serializable]
	[FlowgraphNode("Facebook.Init")]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnSuccess", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	public class Init : Node
	{
		public Init() : base () {}

		public void Sync(){
			SyncVia ("OnFailed");
		}
	}
}
