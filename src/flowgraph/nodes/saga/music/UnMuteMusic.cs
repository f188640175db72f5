/*
 * Graph node that, for each of music and sfx whose field is true, restores the player's saved on
 * or off setting; a false field leaves that channel as it is.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.music
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[System.Serializable]
	public class UnMuteMusic : Node
	{
		public bool music = true;
		public bool sfx = true;
		public UnMuteMusic() {}

		public void Sync()
		{
			if (music)
				BackgroundMusic.EnableMusic(PlayerInfo.sharedInstance.settings.musicOn);
			if (sfx)
				BackgroundMusic.EnableSfx(PlayerInfo.sharedInstance.settings.sfxOn);
			SyncVia("Sync");
		}
	}
}
