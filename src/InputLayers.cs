using System.Collections.Generic;

/// <summary>
/// The layers of touch input: a layer takes input only while it is active. Layer 0 is the
/// player's battle input.
/// </summary>
public static class InputLayers {
	static readonly HashSet<int> inactive = new HashSet<int>();

	public static void setLayerActivity(int layer, bool active) {
		if (active) inactive.Remove(layer);
		else inactive.Add(layer);
	}

	public static bool isLayerActive(int layer) {
		return !inactive.Contains(layer);
	}
}
