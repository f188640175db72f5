/*
 * Declares outputs for lifecycle events such as pause, resume and quit, marks itself in init as
 * accepting events, and starts itself as soon as OnStarted is called.
 */
using UnityEngine;

namespace flowgraph.nodes.unity {
	[FlowgraphNode("ComponentListener"), 
    FlowgraphOutput("OnQuit", AnchorType.Default),
    FlowgraphOutput("OnResume", AnchorType.Default),
	FlowgraphOutput("OnEnable", AnchorType.Default),
	FlowgraphOutput("OnDisable", AnchorType.Default),
	FlowgraphOutput("OnPause", AnchorType.Default)]

	public class ComponentListener : Node {

		public float TimeToWait = 0f;

		public ComponentListener() {

		}

		public override void init() {
			base.init();
			acceptsEvents = true;
		}

		public override void OnStarted() {
    		base.OnStarted();
    		start();
		}
	}

}
