using UnityEngine;
using System.Collections.Generic;

public class MapButton : AE.Button
{
    /// <summary>
    /// Every live MapButton, added in Awake and removed in OnDestroy, so lookups only see buttons
    /// still in the scene.
    /// </summary>
    static List<MapButton> bts = new List<MapButton>();
    /// <summary>
    /// Returns the first registered button with this action, or null if there is none.
    /// </summary>
    public static MapButton FindByAction(Action action)
    { foreach (var b in bts) { if (b.action == action) return b; } return null; }

    public enum Action { CloseQuestInfo, City, Inventory, Squad, Waypoint, None, GoQuest, Teleport_Dismiss, Teleport_Go,
    DungeonClose, DungeonGo, DungeonTeleport, TeleportBreakCancel, TeleportBreakOk, LastCampainDismiss, GoLottery, MealRotorSpeed }
    public Action action;
    public GameObject glow;

    protected override void Awake()
    { base.Awake(); bts.Add(this); if (action == Action.GoQuest) glow.SetActive(false); }
    protected override void OnDestroy() { base.OnDestroy(); bts.Remove(this); }
    /// <summary>
    /// Forwards the action to SceneMap.self, which must exist by then.
    /// </summary>
    protected override void OnClick() { base.OnClick(); SceneMap.self.OnButtonClick(action); }
}
