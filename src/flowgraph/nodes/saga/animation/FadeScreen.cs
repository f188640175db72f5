/*
 * Fades the overlay named faderName from `from` to `to` over `time` seconds, then fires
 * OnFinished. Sync runs start, which looks up the fader and passes OnFinished to it as the
 * callback. Without a fader, start ends the node and fires OnFinished at once.
 */
using UnityEngine;
using System;
using Saga.Common;
using Saga.Battle;

namespace flowgraph.nodes.saga.animation
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	public class FadeScreen : Node
	{
		public string faderName = "Image-Overlay-Scene";
		public float from = 0.0f;
		public float to = 1.0f;
		public float time = 1.0f;

		protected string faderTag;
		private FadeScreenAnimation fader;

		public FadeScreen () : base ()
		{
		}

		public void Sync ()
		{
			this.start ();
		}

		override
		public void start ()
		{
			base.start ();

			// The fader found here is kept for end and GetProgress; a null result takes the else
			// branch.
			if ((fader = FadeScreenAnimation.find (faderName))) {
				faderTag = Time.realtimeSinceStartup.ToString ();
				fader.startFadeFromTo (from,
					to,
					time,
					null,
					new FadeScreenAnimation.OverlayFadeCallback (OnFinished),
					faderTag);
			} else {
				this.end ();
				SyncVia ("OnFinished");
			}
		}

		private void OnFinished(string aTag){
			// A callback that arrives after the node has ended is ignored, so OnFinished fires at
			// most once per run.
			if (this.isRunning) 
			{
				this.end ();// require to release event
				SyncVia ("OnFinished");
			}
		}

		override
		public void end(){
			if(fader) {
				fader.OnFinished -= OnFinished;
			}
			base.end();
		}
		
		override
		public float GetProgress ()
		{
			// E.g. 0.25 s elapsed of 1.0 s gives 0.25; when the node is not running or has no
			// fader, this returns negative infinity.
			if (isRunning && fader){
				return Mathf.Clamp01(fader.timeElapsed/fader.timeTotal);
			}
			return float.NegativeInfinity;
		}
	}
}
