namespace AE {
	/// <summary>
	/// What a tween changes on its target: the transform's local position, Euler rotation or scale,
	/// or the colour of its sprite renderer, 2D Toolkit sprite or TextMesh Pro label.
	/// </summary>
	public enum TweenParam {
		Position,
		Rotation,
		Scale,
		SpriteRendererColor,
		tk2dSpriteColor,
		TextMeshProColor
	}
}
