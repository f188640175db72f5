namespace flowgraph {
	/// <summary>
	/// An input of a node; several outputs may fire it, and its value is read from the last one
	/// linked.
	/// </summary>
	public class InputAnchor {
		public readonly Node node;
		public readonly string title;
		/// <summary>
		/// The declared type; the designer may set another (IfElse compares by it).
		/// </summary>
		public AnchorType anchorType;
		public OutputAnchor link;

		public InputAnchor(Node node, string title, AnchorType anchorType) {
			this.node = node;
			this.title = title;
			this.anchorType = anchorType;
		}
	}
}
