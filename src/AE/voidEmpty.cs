namespace AE {
	/// <summary>
	/// A callback with no arguments.
	/// </summary>
	public delegate void voidEmpty();
}
