/*
 * Graph node that loads the stored player info, then outputs its user id, user name and user
 * password as strings and passes Sync on. Load is called before the reads, so the values are taken
 * after it has run.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.data
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[FlowgraphOutput("userName", AnchorType.String)]
	[FlowgraphOutput("userPass", AnchorType.String)]
	[FlowgraphOutput("userId", AnchorType.String)]
	[System.Serializable]
	public class GetUser : Node
	{
		public GetUser() {}

		public void Sync()
		{
			PlayerInfo.sharedInstance.Load();
			string userId = PlayerInfo.sharedInstance.userId.ToString();
			string userName = PlayerInfo.sharedInstance.userName.ToString();
			string userPass = PlayerInfo.sharedInstance.userPass.ToString();
			setValue("userId", userId);
			setValue("userName", userName);
			setValue("userPass", userPass);
			SyncVia("Sync");
		}
	}
}
