namespace AE {
	/// <summary>
	/// The easing of a tween (without one it is linear): Smooth eases in and out, SlowEnd eases out,
	/// SlowStart eases in, Bounce lands with bounces.
	/// </summary>
	public enum TweenMode {
		Smooth,
		Bounce,
		SlowEnd,
		SlowStart
	}
}
