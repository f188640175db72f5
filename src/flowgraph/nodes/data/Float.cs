/*
 * Returns its float value field, 0 by default, whatever output name is asked for.
 */
using UnityEngine;

namespace flowgraph.nodes.data {
	[FlowgraphOutput("Value", AnchorType.Float), 
	FlowgraphNode("Float")]
	public class Float : Node {

		public float value = 0f;

		public Float() {
		}

        public override object getValue(string name) {
			return value;
		}
	}
}
