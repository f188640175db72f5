using System.Collections.Generic;

namespace flowgraph {
	/// <summary>
	/// An output of a node: keeps the last value set on it and the inputs it is linked to.
	/// </summary>
	public class OutputAnchor {
		public readonly Node node;
		public readonly string title;
		public AnchorType anchorType;
		public object Value;
		public readonly List<InputAnchor> links = new List<InputAnchor>();

		public OutputAnchor(Node node, string title, AnchorType anchorType) {
			this.node = node;
			this.title = title;
			this.anchorType = anchorType;
		}
	}
}
