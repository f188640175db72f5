/*
 * Returns its int value field, 0 by default, whatever output name is asked for.
 */
using UnityEngine;

namespace flowgraph.nodes.data {
	[FlowgraphOutput("Value", AnchorType.Integer), 
	FlowgraphNode("Number")]
	public class Number : Node {

		public int value = 0;

		public Number() {
		}
        public override object getValue(string name) {
			return value;
		}
	}
}
