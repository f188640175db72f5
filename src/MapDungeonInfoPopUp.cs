using UnityEngine;

/// <summary>
/// The world map's dungeon popup, for the dungeon quest it shows.
/// </summary>
public class MapDungeonInfoPopUp : MonoBehaviour {
	public static MapDungeonInfoPopUp self;
	public string QuestID;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}
}
