// Stand-in for 2D Toolkit's UI mask (tk2dUIMask): nothing is drawn; it keeps its size.
using UnityEngine;

public class tk2dUIMask : Component {
	public Vector2 size;

	/// <summary>Rebuilds the mask mesh for the size; there is no mesh here.</summary>
	public void Build() {
	}
}
