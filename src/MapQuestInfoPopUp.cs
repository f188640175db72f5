using Saga.Common;
using UnityEngine;

/// <summary>
/// The world map's quest popup, for the quest it shows.
/// </summary>
public class MapQuestInfoPopUp : MonoBehaviour {
	public static MapQuestInfoPopUp self;
	public EncounterInfo quest;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}
}
