/// <summary>
/// The game's switch for touch input: while it is off, buttons take no press.
/// </summary>
public static class R {
	public static bool InputEnabled { get; set; } = true;
}
