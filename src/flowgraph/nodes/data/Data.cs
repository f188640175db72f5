/*
 * Returns the hidden value object for any output name asked for, which is null until something
 * assigns it.
 */
using UnityEngine;

/// <summary>
/// Data.		
/// </summary>
namespace flowgraph.nodes.data {
	[FlowgraphOutput("Value", AnchorType.Other)]
	public class Data : Node {
		
		[HideInInspector]
		public object value;

		public Data() {
		}
		
		public override object getValue(string name) {
			return value;
		}
	}
}
