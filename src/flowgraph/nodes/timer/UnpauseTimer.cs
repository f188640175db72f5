/*
 * Resumes the shared timer named timerTag, adding its paused span to the paused total, then passes
 * flow on; an unknown or running timer is left unchanged.
 */
using UnityEngine;

namespace flowgraph.nodes.timer
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("Sync", AnchorType.Default)]
	public class UnpauseTimer : Node
	{
		public string timerTag;

		public UnpauseTimer() : base() {}

		public void Sync() {
			StartTimer.pauseTimer(timerTag, false);
			SyncVia("Sync");
		}

		public override string Title {
			get {
				return  string.Format("Unpause Timer [{0}]", timerTag);
			}
		}
	}
}
