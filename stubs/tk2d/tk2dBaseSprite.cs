// Stand-in for 2D Toolkit's sprite base (tk2dBaseSprite): nothing is drawn; it keeps its colour,
// scale, the name of the sprite set on it and that sprite's definition.
using UnityEngine;

public class tk2dBaseSprite : Component {
	public Color color = Color.white;

	/// <summary>The name of the sprite last set.</summary>
	public string spriteName { get; private set; }

	public void SetSprite(string name) {
		spriteName = name;
	}

	public Vector3 scale = Vector3.one;

	public tk2dSpriteDefinition spriteDefinition = new tk2dSpriteDefinition();

	public tk2dSpriteDefinition GetCurrentSpriteDef() {
		return spriteDefinition;
	}
}
