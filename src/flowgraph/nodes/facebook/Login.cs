/*
 * Graph node for a login step whose Sync fires OnFailed on every call; scope is not read and the
 * userId and accessToken outputs are not set here.
 */
using UnityEngine;

namespace flowgraph.nodes.facebook
{
	[System.Serializable]
	[FlowgraphNode("Facebook.Login")]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnSuccess", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("userId", AnchorType.String)]
	[FlowgraphOutput("accessToken", AnchorType.String)]
	public class Login : Node
	{
		public string scope;

		public Login() : base () {}

		public void Sync() {
			SyncVia ("OnFailed");
		}
	}
}
