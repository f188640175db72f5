using System;

namespace flowgraph {
	/// <summary>
	/// Declares an input anchor; linking an output to it runs the node's method of the same name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class FlowgraphInputAttribute : Attribute {
		public string name;
		public AnchorType type;

		public FlowgraphInputAttribute(string name) : this(name, AnchorType.Default) {
		}

		public FlowgraphInputAttribute(string name, AnchorType type) {
			this.name = name;
			this.type = type;
		}
	}
}
