/*
 * A settings popup button that holds an action and passes it to SettingsPopUp.self on click.
 * Instances join a static list on Awake and leave it on destroy, so FindByAction can fetch a
 * button by its action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingsPopUpButton : AE.Button
{
    public enum Action {
        Dismiss,
        ShowCredits,
        ShowDebugView,
        HideDebugView,

        DEBUG_fullStamina,
        DEBUG_addGold,
        DEBUG_addGems,
        DEBUG_resetPlayer,
        
        ToogleMusic,
        ToogleSFX,

        DEBUG_addKBronze,
        DEBUG_addKSilver,
        DEBUG_addKGold,
        DEBUG_addKDiamond,
        DEBUG_createItem,

        DEBUG_unlockAll,DEBUG_lockAll,

        DEBUG_player_to_default,
    }
    public Action action;
    private static List<SettingsPopUpButton> bts = new List<SettingsPopUpButton>();
    public static SettingsPopUpButton FindByAction(Action action)
    {
        // Returns the first button registered with the action, or null if none is registered.
        return bts.Find(obj => obj.action == action);
    }
    protected override void Awake()
    {
        base.Awake();
        bts.Add(this);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        bts.Remove(this);
    }
    protected override void OnClick()
    {
        base.OnClick();
        SettingsPopUp.self.ButtonClick(action);
    }
}
