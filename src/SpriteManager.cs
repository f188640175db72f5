using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite atlas, known by the name of its GameObject, with its sprites set in the Inspector.
/// findManagerByNameOrAdd gives the scene's atlas of that name, adding an empty one when there is
/// none; findSpriteByName gives the sprite of that name, or the fallback.
/// </summary>
public class SpriteManager : MonoBehaviour {
	static readonly List<SpriteManager> managers = new List<SpriteManager>();

	public List<Sprite> sprites = new List<Sprite>();

	public static SpriteManager findManagerByNameOrAdd(string name) {
		SpriteManager manager = managers.Find(m => m.gameObject.name == name);
		return manager ? manager : new GameObject(name).AddComponent<SpriteManager>();
	}

	void Awake() {
		managers.Add(this);
	}

	void OnDestroy() {
		managers.Remove(this);
	}

	public Sprite findSpriteByName(string name, Sprite fallback = null) {
		Sprite sprite = sprites.Find(s => s.name == name);
		return sprite ? sprite : fallback;
	}
}
