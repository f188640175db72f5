/*
 * Reloads the player's info, plays the battle music when the music setting is on, then continues
 * via Sync.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	[FlowgraphOutput("Sync")]
	[FlowgraphInput("Sync")]
	public class PlayPackMusic : Node 
	{
		public void Sync () 
		{
			PlayerInfo.sharedInstance.Load();
			if ( PlayerInfo.sharedInstance.settings.musicOn ) {
                BattleController.Instance.playMusic();
			}
			
			SyncVia ("Sync");
		}
	}
}
