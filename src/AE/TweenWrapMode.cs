namespace AE {
	/// <summary>
	/// How a tween repeats (without one it runs once): Loop starts over, PingPong goes back and forth
	/// for ever, PingPongOnce goes there and back once.
	/// </summary>
	public enum TweenWrapMode {
		Loop,
		PingPong,
		PingPongOnce
	}
}
