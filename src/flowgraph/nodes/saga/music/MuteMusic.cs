/*
 * Graph node that passes its music and sfx field values straight to the background music's enable
 * calls, then passes Sync on.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.music
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("Sync", AnchorType.Default)]
	[System.Serializable]
	public class MuteMusic : Node
	{
		public bool music = true;
		public bool sfx = true;
		public MuteMusic() {}

		public void Sync()
		{
			BackgroundMusic.EnableMusic(music);
			BackgroundMusic.EnableSfx(sfx);
			SyncVia("Sync");
		}
	}
}
