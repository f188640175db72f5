namespace AE {
	/// <summary>
	/// A callback that gets the reply of a UnifiedRequest.
	/// </summary>
	public delegate void voidOutput(UnifiedRequest.Output output);
}
