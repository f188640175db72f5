/*
 * Graph node that loads stored player info and branches on whether it is valid. Valid info outputs
 * the saved name and password and takes OnOldUser. Invalid info outputs the device name in place
 * of the user name, together with the saved password, and takes OnNewUser.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.data
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[FlowgraphOutput("userName", AnchorType.String)]
	[FlowgraphOutput("userPass", AnchorType.String)]
	[FlowgraphOutput("OnOldUser", AnchorType.Event)]
	[FlowgraphOutput("OnNewUser", AnchorType.Event)]
	[System.Serializable]
	public class GetUserEx : Node
	{
		public GetUserEx() {}

		public void Sync()
		{
			PlayerInfo.sharedInstance.Load();
			string userName = PlayerInfo.sharedInstance.userName.ToString();
			string userPass = PlayerInfo.sharedInstance.userPass.ToString();
			// Both branches set both outputs before leaving, so later nodes can read userName and
			// userPass on either path.
			if (!PlayerInfo.sharedInstance.isUserInfoValid())
			{
				UnityEngine.Debug.LogError("Invalid user info");
				userName = PlayerInfo.sharedInstance.deviceName;
				setValue("userName", userName);
				setValue("userPass", userPass);
				
				SyncVia("OnNewUser");
			}
			else
			{
				setValue("userName", userName);
				setValue("userPass", userPass);
				
				SyncVia("OnOldUser");
			}
		}
	}
}
