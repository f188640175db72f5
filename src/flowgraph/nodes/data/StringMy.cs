/*
 * Holds a string that every output name returns; a write keeps the value only if it is a string
 * and stores null for any other type.
 */
using UnityEngine;

namespace flowgraph.nodes.data {
	[FlowgraphOutput("Value", AnchorType.String), 
	FlowgraphNode("String")]
	public class StringMy : Node {

		public string value = null;

		public StringMy() {
		}

        public override object getValue(string name) {
			return value;
		}
		
		public override void setValue(string outputTitle, object value) {
			this.value = value as string;
		}
	}
}
