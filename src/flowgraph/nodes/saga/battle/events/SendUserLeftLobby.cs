/*
 * Graph node that tells the open matchmaking dialog which player, named by the userName input, has
 * gone; Sync is passed on whether or not the dialog was found.
 */
using UnityEngine;
using flowgraph;
using SimpleJSON;
namespace flowgraph.nodes.saga.battle.events
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphInput("userName", AnchorType.String)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
    [System.Serializable]
    public class SendUserLeftLobby : Node
    {
		public SendUserLeftLobby() {}

		public void Sync()
		{
			UIPanelMatchMaking panel = PanelManager.findAllDialogs("popUpMatchMaking") as UIPanelMatchMaking;
			if (panel)
			{
                string name = getInputString("userName", null);
                panel.OnPlayerDisappeared(name);
                GameConsole.LogWarning("A player disconnected!");
			}
			else
			{
				GameConsole.LogError("Panel not found");
			}
			SyncVia("Sync");
		}
    }
}
