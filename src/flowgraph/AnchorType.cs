namespace flowgraph {
	/// <summary>
	/// The kind of value or event an anchor carries.
	/// </summary>
	public enum AnchorType {
		Default,
		Event,
		String,
		Other,
		Array,
		Integer,
		Bool,
		Float,
		Function
	}
}
