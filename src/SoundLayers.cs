/// <summary>
/// The groups sounds play in.
/// </summary>
public enum SoundLayers {
	Effects
}
