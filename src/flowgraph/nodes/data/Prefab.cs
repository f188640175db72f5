/*
 * Returns the GameObject assigned to value whatever output name is asked for, null when none is
 * assigned.
 */
using UnityEngine;

namespace flowgraph.nodes.data {
	[FlowgraphOutput("Value", AnchorType.Other), 
	FlowgraphNode("Prefab")]
	public class Prefab : Node {
		
		public GameObject value;
		
		public Prefab() {
		}
		
		public override object getValue(string name) {
			return value;
		}
	}
}
