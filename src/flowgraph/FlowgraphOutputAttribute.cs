using System;

namespace flowgraph {
	/// <summary>
	/// Declares an output anchor: an event fired with SyncVia, or a value set with setValue.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class FlowgraphOutputAttribute : Attribute {
		public string name;
		public AnchorType type;

		public FlowgraphOutputAttribute(string name) : this(name, AnchorType.Default) {
		}

		public FlowgraphOutputAttribute(string name, AnchorType type) {
			this.name = name;
			this.type = type;
		}
	}
}
