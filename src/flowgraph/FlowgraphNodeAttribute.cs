using System;

namespace flowgraph {
	/// <summary>
	/// Lists a node in the flowgraph editor under a display name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class FlowgraphNodeAttribute : Attribute {
		public string displayName;

		public FlowgraphNodeAttribute(string displayName) {
			this.displayName = displayName;
		}
	}
}
