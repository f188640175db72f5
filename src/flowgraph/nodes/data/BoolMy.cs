/*
 * Returns its bool value field, false by default, whatever output name is asked for.
 */
using UnityEngine;

namespace flowgraph.nodes.data {
	[FlowgraphOutput("Value", AnchorType.Bool), 
	FlowgraphNode("Bool")]
	public class BoolMy : Node {

		public bool value = false;

		public BoolMy() {
		}
        public override object getValue(string name) {
			return value;
		}
	}
}
