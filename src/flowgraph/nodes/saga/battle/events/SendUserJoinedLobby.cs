/*
 * Graph node that tells the open matchmaking dialog a player has appeared, using the node's
 * userName, playerId, playerAvatarUrl and playerLevel inputs, then passes Sync on.
 */
using UnityEngine;
using flowgraph;
using SimpleJSON;
namespace flowgraph.nodes.saga.battle.events
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("playerLevel", AnchorType.Integer)]
	[FlowgraphInput("playerId", AnchorType.String)]
	[FlowgraphInput("userName", AnchorType.String)]
	[FlowgraphInput("playerAvatarUrl", AnchorType.String)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
    [System.Serializable]
    public class SendUserJoinedLobby : Node
    {
		public SendUserJoinedLobby() {}

		public void Sync()
		{
			UIPanelMatchMaking panel = PanelManager.findAllDialogs("popUpMatchMaking") as UIPanelMatchMaking;
			// This is Unity's object truth test: a missing dialog, or one that is not a
			// UIPanelMatchMaking, falls to the error log, and Sync still continues below.
			if (panel)
			{
                string name = getInputString("userName", null);
                string id = getInputString("playerId", null);
                string avatarUrl = getInputString("playerAvatarUrl", null);
                // Unlinked inputs give null strings and a level of 0.
                int level = getInputInt("playerLevel", 0);

                panel.OnPlayerAppeared(id, name, avatarUrl, level);
                GameConsole.LogWarning("A player connected!");
			}
			else
			{
				GameConsole.LogError("Panel not found");
			}
			SyncVia("Sync");
		}
    }
}
