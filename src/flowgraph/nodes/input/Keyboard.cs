/*
 * Starts itself from OnStarted, and then on every update while running fires OnKeyDown in the
 * frame Key is pressed and OnKeyUp in the frame it is released.
 */
using UnityEngine;

namespace flowgraph.nodes.input {
	[FlowgraphOutput("OnKeyUp", AnchorType.Event), 
        FlowgraphOutput("OnKeyDown", AnchorType.Event),
        FlowgraphNode("Keyboard")]
	public class Keyboard : Node {

		public KeyCode Key;

		public Keyboard() {
		}
		
		public override void OnStarted() {
            base.OnStarted();
            start();
		}

		public override void update(float dt) {
            base.update(dt);
            if (isRunning) {
                if (Input.GetKeyDown(Key)) {
                	SyncVia("OnKeyDown");
                } 

                // This check is separate from the press check, so if Unity reports both in one
                // frame, both events fire, down first.
                if (Input.GetKeyUp(Key)) {
                	SyncVia("OnKeyUp");
                }
            }
		}

		public override float GetProgress() {
			return float.NegativeInfinity;
		}
	}
}
