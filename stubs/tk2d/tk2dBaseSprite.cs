// Stand-in for 2D Toolkit's sprite base (tk2dBaseSprite): nothing is drawn; it keeps its colour and
// the name of the sprite set on it.
using UnityEngine;

public class tk2dBaseSprite : Component {
	public Color color = Color.white;

	/// <summary>The name of the sprite last set.</summary>
	public string spriteName { get; private set; }

	public void SetSprite(string name) {
		spriteName = name;
	}
}
