namespace AE {
	/// <summary>
	/// A callback given a finalize callback, which it runs when its own work is done.
	/// </summary>
	public delegate void voidVoidEmpty(voidEmpty finilize);
}
