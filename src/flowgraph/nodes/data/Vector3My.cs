/*
 * Exposes one Vector3 both whole and by component: asking for X, Y or Z returns that float, and
 * Value or any other name returns the full vector, e.g. (1, 2, 3) gives 2 for Y.
 */
using UnityEngine;

namespace flowgraph.nodes.data {
	[FlowgraphOutput("Value", AnchorType.Other), FlowgraphOutput("Y", AnchorType.Other), FlowgraphOutput("X", AnchorType.Other), FlowgraphNode("Vector3"), FlowgraphOutput("Z", AnchorType.Other)]
	public class Vector3My : Node {
		
		public Vector3 value = new Vector3(0, 0, 0);
		
		public Vector3My() {
		}
		
		public override object getValue(string name) {
			if (name == "X") {
				return value.x;
			} else if (name == "Y") {
				return value.y;
			} else if (name == "Z") {
				return value.z;
			}
			return value;
		}
	}
}
