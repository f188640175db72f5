using System.Collections.Generic;
using Saga.Common;
using UnityEngine;

/// <summary>
/// A quest's pin on the world map, placed at the quest's spot on the region grid (scaled by
/// posAmplifier, y down). The live pins are listed in items. A tap opens the quest's popup, or the
/// dungeon's; a dungeon's while the player is teleported out of another dungeon asks first to
/// break that teleport.
/// </summary>
public class MapQuestButton : AE.Button {
	public static readonly List<MapQuestButton> items = new List<MapQuestButton>();
	public static float posAmplifier = 10f;

	public Camera cam;
	public bool autoFade;
	EncounterInfo quest;

	public EncounterInfo Quest {
		get { return quest; }
		set {
			quest = value;
			transform.localPosition = new Vector3(value.X * posAmplifier, -value.Y * posAmplifier, transform.localPosition.z);
		}
	}

	public Vector3 CenterPosition {
		get { return transform.position; }
	}

	protected override void Awake() {
		base.Awake();
		items.Add(this);
	}

	protected override void OnDestroy() {
		items.Remove(this);
	}

	protected override void OnClick() {
		if (quest.Type == QuestType.Quest) {
			MapQuestInfoPopUp.self.quest = quest;
			AEPopup.GetPopUpByID("quest_info").Show();
			return;
		}
		MapDungeonInfoPopUp.self.QuestID = quest.QuestID;
		string teleported = UserPrefs.GetStringByKey(UserPrefsKey.key_dungeon_teleported_id);
		AEPopup.GetPopUpByID(teleported == "" || teleported == quest.QuestID ? "dungeon_info" : "teleport_break").Show();
	}

	public void Fade(bool visible, float time) {
		AE.Utils.FadeRecursive(transform, visible, time, 0f);
	}
}
