/*
 * Ends the timer named timerTag and reports its unpaused running time. On success it removes the
 * timer, outputs the tag and the duration rounded to whole seconds, and fires OnSuccess. For an
 * unknown tag it outputs -1 seconds and fires OnFailed.
 */
using UnityEngine;
using System;

namespace flowgraph.nodes.timer
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnSuccess", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("Seconds", AnchorType.Integer)]
	[FlowgraphOutput("Tag", AnchorType.String)]
	public class StopTimer : Node
	{
		public string timerTag;
		public bool includePlayerPauseTime = true;

		public StopTimer() : base() {}

		public void Sync() {
			TimeSpan duration = TimeSpan.Zero;
			if(StartTimer.getTimerDuration(timerTag, out duration)) {
				// The timer is removed after its duration is read, so a second stop on the same
				// tag takes the OnFailed path.
				StartTimer.removeTimer(timerTag);
				setValue("Tag", timerTag);
				setValue("Seconds", Mathf.RoundToInt((float)duration.TotalSeconds));
				SyncVia("OnSuccess");
			} else {
				setValue("Tag", timerTag);
				setValue("Seconds", -1);
				SyncVia("OnFailed");
			}
		}

		public override string Title {
			get {
				return  string.Format("Stop Timer [{0}]", timerTag);
			}
		}
	}
}
