/*
 * Routes flow by login state: Sync turns the shared player's facebookId into a string and fires
 * OnDoLogin when it is non-empty, or OnDontLogin when it is null or empty.
 */
using UnityEngine;

namespace flowgraph.nodes.facebook {
	[System.Serializable]
	[FlowgraphNode("Facebook.CheckLogin")]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnDoLogin", AnchorType.Event)]
	[FlowgraphOutput("OnDontLogin", AnchorType.Event)]
	public class CheckLogin : Node
	{
		public CheckLogin() : base () {}

		public void Sync() {

			string Id = PlayerInfo.sharedInstance.facebookId.ToString();
            
			if (!string.IsNullOrEmpty(Id)) {
				SyncVia ("OnDoLogin");
			} else {
				SyncVia ("OnDontLogin");
			}
		}
	}
}
