/*
 * Pauses the shared timer named timerTag through StartTimer.pauseTimer, then passes flow on; an
 * unknown tag or an already paused timer is left unchanged.
 */
using UnityEngine;

namespace flowgraph.nodes.timer
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("Sync", AnchorType.Default)]
	public class PauseTimer : Node
	{
		public string timerTag;

		public PauseTimer() : base() {}

		public void Sync() {
			StartTimer.pauseTimer(timerTag, true);
			SyncVia("Sync");
		}

		public override string Title {
			get {
				return  string.Format("Pause Timer [{0}]", timerTag);
			}
		}
	}
}
