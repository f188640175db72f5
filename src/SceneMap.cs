/*
 * Drives the world map scene. On entry it shows the saved fog-of-war region, blocks input, hooks
 * every popup so map scrolling pauses while any popup is open, and asks for map info and unit
 * revival in one request. When the reply arrives it keeps one in-progress and one completed quest,
 * builds quest buttons, and only then shows the chamber. A chain of callbacks
 * (FocusOnCompleteQuest, FadeOutCompleteQuest, FocusOnNewRegion, FocusOnNewQuest) then moves the
 * camera, reveals regions and fades quest buttons. Input comes back at the end, which schedules
 * CheckAndShowUnlocks for feature unlocks tied to the completed quest.
 */
using UnityEngine;
using AE;
using System.Collections.Generic;
using System.Linq;
using Saga;
using Saga.Common;


public class SceneMap :  Chamber
{
    /// <summary>
    /// Template cloned by ini_quests for each quest beyond the pooled buttons; Enter gives it the
    /// scroll camera so clones inherit it.
    /// </summary>
    public MapQuestButton questButtonSample;
    public AECameraScroll scrollCam;
	public MapMatrixFogOfWar matrixFogOfWar;
    
    [Space(12), Header("^__Other Popups")]
    public TMPro.TextMeshPro lb_teleport_break_desc;
    
    [Space(12),Header("^__Texts Colors")]
    public Color c_dung_name;
    
    
    [Space(12),Header("^__Complete States")]
    public Transform bt_quest_parent;
    public MapLastQuestPopup lastCampainPop;

	[Space(12),Header("^__ decor")]
	public TweenRotate mealRotor;

    public SkeletonAnimation portal_sample_anim;
    public MapShipHandler ship;

    /// <summary>
    /// Last map reply from the server; ini_quests and the focus chain read its Quests and Regions,
    /// and ini_quests trims Quests in place.
    /// </summary>
    public RequestMapInfo.RequestMapInfoResult data { get; private set; }
    
    /// <summary>
    /// Pool of created quest buttons, reused across entries; index i shows data.Quests[i], and
    /// extra buttons are deactivated instead of destroyed.
    /// </summary>
    List<MapQuestButton> bts_quests = new List<MapQuestButton>();
    /// <summary>
    /// Number of popups currently between OnWillShow and OnDidHide; scrolling is enabled only while
    /// this is zero.
    /// </summary>
    int popOpenCount;
    /// <summary>
    /// Completion callback handed in by AETopMenu.RequestData; OnReceiveData invokes it after the
    /// chamber is shown.
    /// </summary>
    AE.voidEmpty finilize = null;
    bool player_has_name;
    /// <summary>
    /// Duration in seconds of camera hops and quest-button fades, also the base of the stagger
    /// between new-quest animations.
    /// </summary>
    float animTime = 0.35f;

	// Use this for initialization
	protected override void Awake ()
	{
        base.Awake();
		// Static handle that the popup handlers and focus callbacks use through self; cleared
		// again in OnDestroy.
		SceneMap.self = this;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SceneMap.self = null;
    }

	/// <summary>
	/// base.Enter is not called here but in OnReceiveData, so the chamber stays hidden until map
	/// data has arrived.
	/// </summary>
	protected override void Enter ()
    {
        // Lets FocusOnCompleteQuest run once for this entry.
        focusedCompleteQuest = false;

        
        // At tutorial step State_06_00 the fog region is left untouched; otherwise the saved
        // region is shown, or "r00_00" when nothing is saved.
        if (TutorialManager.Instance.CurrentStep != TutorialStep.State_06_00)
        {
            matrixFogOfWar.SetRegion(UserPrefs.HasKey(UserPrefsKey.key_map_open_region) ?
                UserPrefs.GetStringByKey(UserPrefsKey.key_map_open_region) : "r00_00");
		}
        questButtonSample.cam = scrollCam.GetComponent<Camera>();

        // Scrolling and input stay off through loading and the focus animations; FocusOnNewQuest
        // turns them back on.
        ToogleInputEnabled(false);
        
        MapCityPopup.self.pop.OnDidHide += FastMenu.self.Refresh;
        
        popOpenCount = 0;
        // Hooks every popup so popOpenCount tracks how many are open; Exit removes the same
        // handlers.
        for (int i = 0; i < AEPopup.PopUpCount; i++)
        {
            AEPopup pop = AEPopup.GetPopUpByIndex(i);
            pop.OnWillShow += OnWillShow;
            pop.OnDidHide += OnDidHide;
        }

        AETopMenu.self.RequestData((AE.voidEmpty finilize) =>
        { 
            this.finilize = finilize;
            UnifiedRequest.Instance.AppendRequest(RequestMode.MapInfo);
            UnifiedRequest.Instance.AppendRequest(RequestMode.ReviveUnits);
            // Both appended requests go out as one send; the map part is read from
            // UnifiedRequest.Data.MapInfo, not from the callback argument.
            UnifiedRequest.Instance.Send((UnifiedRequest.Output data) => {
                if (TeleportAnimHandler.IsInstantiated)
                {
                    if (TeleportAnimHandler.Instance.IsPlaying)
                    {
                        // While the teleport animation still plays, the delayed callback returns
                        // true; only once it has stopped does it hide the animation, handle the
                        // map data and return false.
                        TweenEngine.Instance.InvokeDelayed(() => {
                            if (TeleportAnimHandler.Instance.IsPlaying)
                                return true;
                            
                            TeleportAnimHandler.Instance.Hide();
                            OnReceiveData(UnifiedRequest.Data.MapInfo);
                            return false;
                        }, 0.1f, 0.1f);
                    }
                    else
                    {
                        TeleportAnimHandler.Instance.Hide();
                        OnReceiveData(UnifiedRequest.Data.MapInfo);
                    }
                }
                else
                    OnReceiveData(UnifiedRequest.Data.MapInfo);
            });
        });
	}

	protected override void Exit ()
    {
		base.Exit();

        // Removes the handlers added in Enter so a later entry does not register them twice.
        MapCityPopup.self.pop.OnDidHide -= FastMenu.self.Refresh;

        for (int i = 0; i < AEPopup.PopUpCount; i++)
        {
            AEPopup pop = AEPopup.GetPopUpByIndex(i);
            pop.OnWillShow -= OnWillShow;
            pop.OnDidHide -= OnDidHide;
        }
        // Stores the camera's world position as a string so OnReceiveData can restore it on the
        // next entry.
        UserPrefs.SetStringWithKey(UserPrefsKey.key_map_scrollcam_last_pos, 
                        Mathg.Vector3ToString(scrollCam.transform.parent.TransformPoint(scrollCam.transform.localPosition)));
	}

	public void OnButtonClick(MapButton.Action action)
    {
		switch(action)
        {
            case MapButton.Action.CloseQuestInfo:
                AEPopup.GetPopUpByID("quest_info").Hide();
            break;

            //##################################################################
            //  SWITCH SCENE
            //##################################################################

            case MapButton.Action.City:
			    Utils.LoadLevelAsync("City");
			    break;

			case MapButton.Action.Inventory:
                Utils.LoadLevelAsync("Inventory");
                break;

            case MapButton.Action.Squad:
                Utils.LoadLevelAsync("Squad");
                break;

            case MapButton.Action.Waypoint:
                Utils.LoadLevelAsync("Dungeon");
			    break;


            // The scene change waits for the quest popup to finish hiding; on_go_quest removes its
            // own handler once it runs.
            case MapButton.Action.GoQuest:
                AEPopup.GetPopUpByID("quest_info").OnDidHide += on_go_quest;
                AEPopup.GetPopUpByID("quest_info").Hide();
                break;

            case MapButton.Action.DungeonClose:
                AEPopup.GetPopUpByID("dungeon_info").Hide();
                break;

            case MapButton.Action.DungeonGo:
                AEPopup.GetPopUpByID("dungeon_info").OnDidHide += on_go_dungeon;
                AEPopup.GetPopUpByID("dungeon_info").Hide();
                break;

            case MapButton.Action.TeleportBreakCancel:
                AEPopup.GetPopUpByID("teleport_break").Hide();
                break;
            // Leaves the teleported dungeon quest on the server, clears the stored teleport id and
            // timer flag, then reenters the DungeonGo path to hide the dungeon popup and load
            // Adventures.
            case MapButton.Action.TeleportBreakOk:
                AEPopup.GetPopUpByID("teleport_break").Hide();
                UnifiedRequest.Instance.AppendRequest(RequestMode.LeaveQuest);
                UnifiedRequest.Instance.AppendInputField(InputParam.PlayerID,
                    PlayerInfo.sharedInstance.playerId);
                UnifiedRequest.Instance.AppendInputField(InputParam.QuestID,
                    UserPrefs.GetStringByKey(UserPrefsKey.key_dungeon_teleported_id));
                UnifiedRequest.Instance.Send((UnifiedRequest.Output data) => {
                    UserPrefs.RemoveKey(UserPrefsKey.key_dungeon_teleported_id);
                    UserPrefs.SetBoolWithKey(UserPrefsKey.key_dungeon_timer_ended, false);
                    OnButtonClick(MapButton.Action.DungeonGo);
                });
                break;
			case MapButton.Action.LastCampainDismiss:
				lastCampainPop.Hide();
				break;
			case MapButton.Action.GoLottery:
				Utils.LoadLevelAsync("Lottery");
				break;
			case MapButton.Action.MealRotorSpeed:
				// Flips the rotor's spin direction on each click, for example a z speed of 30
				// becomes -30 and then 30 again.
				Vector3 eSpeed = mealRotor.eulerSpeed;
				eSpeed.z *= -1;
				mealRotor.eulerSpeed = eSpeed;
				break;
		}
	}

	private void OnReceiveData(RequestMapInfo.RequestMapInfoResult data)
    {
        this.data = data;

		// set cam to last pos for quest
		if (UserPrefs.HasKey(UserPrefsKey.key_map_scrollcam_last_pos))
		{
			// Restores the position saved in Exit, then forces local z to -75 whatever depth the
			// saved value held.
			scrollCam.MovePosition(Mathg.Vector3FromString(UserPrefs.GetStringByKey(UserPrefsKey.key_map_scrollcam_last_pos)));
            Vector3 lPos = scrollCam.transform.localPosition;
            lPos.z = -75;
            scrollCam.transform.localPosition = lPos;
		}
        
        // Keeps only the first in-progress quest. Each pass finds the last InProgress quest and
        // resets it to NotStarted until the last one is the first one. With InProgress at indexes
        // 2, 5 and 7, index 7 and then 5 are reset and the loop stops at 2. With none, both
        // searches give -1 and nothing runs.
        int indexInProgressQ = data.Quests.FindIndex((obj) => { return obj.Status == QuestStatus.InProgress; });
        
        int toClose;
        while((toClose = data.Quests.FindLastIndex((obj) => { return obj.Status == QuestStatus.InProgress; })) != indexInProgressQ)
        {
            data.Quests[toClose].Status = QuestStatus.NotStarted;
        }

        // Regions are sorted before ini_quests and the focus chain, which treat the last region as
        // the newest.
        matrixFogOfWar.SortRegionsBySkin(data.Regions);

        ini_quests();

        //  SHOW 
        base.Enter();
        // Shows the chamber first, then signals the top menu that its request is finished.
        finilize.Invoke();
        
        // The tutorial steps run their own sequence instead of the focus chain. Otherwise, when
        // the revive reply reports damaged units, the heal popup is shown and the focus chain
        // waits for it to hide.
        TweenEngine.Instance.InvokeDelayed(() => {

            if (TutorialManager.Instance.CurrentStep == TutorialStep.State_06_00)
            {
                TutorialBehaviour.self.PerformTutorialStep(TutorialManager.Instance.CurrentStep);
            }
            else if (TutorialManager.Instance.CurrentStep == TutorialStep.State_06_03)
            {
                TutorialBehaviour.self.PerformTutorialStep(TutorialManager.Instance.CurrentStep);
				ship.ShowShip();
            }
			else
            {
                if (UnifiedRequest.Data.Revive.SquadUnitsWereDamaged)
                {
                    TemplePopupEffectApplied.self.Popup.OnDidHide += on_temple_effect_applied;
                    self.HealOnMap();
                }
                else
                    FocusOnCompleteQuest();
                
				ship.ShowShip();
			}
            
            return false;
		}, 0.04f);
	}
    
    private void OnWillShow()
    {
        // Events from popups while the map is inactive are ignored, so the counter is only kept
        // while the map is active.
        if (!self.Active) return;

        if (popOpenCount == 0)
            scrollCam.scrollEnabled = false;
        popOpenCount++;
    }

    private void OnDidHide()
    {
        if (!self.Active) return;

        popOpenCount--;
        if(popOpenCount == 0)
            scrollCam.scrollEnabled = true;
    }
    
    void on_go_quest()
    {
        // Saves the chosen quest as both the started quest and the map's current quest before
        // Adventures loads, so FocusOnNewQuest centers on it on return.
        UserPrefs.SetStringWithKey(UserPrefsKey.key_started_quest_id, MapQuestInfoPopUp.self.quest.QuestID.ToString());
        UserPrefs.SetStringWithKey(UserPrefsKey.key_map_current_quest_id, MapQuestInfoPopUp.self.quest.QuestID.ToString());
		Utils.LoadLevelAsync("Adventures");
        AEPopup.GetPopUpByID("quest_info").OnDidHide -= on_go_quest;
    }

    void on_go_dungeon()
    {
        // When a dungeon teleport is pending, clears DoNotShowInPopup from the request options and
        // shows the teleport animation before the scene load.
        if (UserPrefs.HasKey(UserPrefsKey.key_dungeon_teleported_id))
        {
            UnifiedRequest.Instance.Options &= ~SagaRequest.Options.DoNotShowInPopup;
            TeleportAnimHandler.Instance.Show(false);
        }
        UserPrefs.SetStringWithKey(UserPrefsKey.key_started_quest_id, MapDungeonInfoPopUp.self.QuestID.ToString());
        UserPrefs.SetStringWithKey(UserPrefsKey.key_map_current_quest_id, MapDungeonInfoPopUp.self.QuestID.ToString());
		Utils.LoadLevelAsync("Adventures");
        AEPopup.GetPopUpByID("dungeon_info").OnDidHide -= on_go_dungeon;
    }

    void on_temple_effect_applied()
    {
        FocusOnCompleteQuest();
        
        // One-shot handler: it unsubscribes itself so later hides of the temple popup do not start
        // the focus chain again.
        TemplePopupEffectApplied.self.Popup.OnDidHide -= on_temple_effect_applied;
    }

    
    //##########################################################################
    //  QUESTS
    //##########################################################################
    
    void ini_quests()
    {
        // Buttons stay hidden until FocusOnCompleteQuest activates their parent.
        bt_quest_parent.gameObject.SetActive(false);
        
        // Only the first completed quest is kept; the second and later ones are removed from
        // data.Quests.
        int indexOfCompleted = 0;
        List<EncounterInfo> rem = new List<EncounterInfo>();
        foreach (EncounterInfo q in data.Quests)
        {
            if(q.Status == QuestStatus.Completed)
            {
                ++indexOfCompleted;
                if(indexOfCompleted > 1)
                    rem.Add(q);
            }
        }
        data.Quests.RemoveAll((obj) => rem.Contains(obj));
        
        // Comma-joined quest ids from the previous visit. Any quest not in that list is forced to
        // InProgress and queued in unknownQ for the reveal animation. This runs after
        // OnReceiveData's single-in-progress pass, so several quests can end up InProgress here.
        List<string> lknown = new List<string>( UserPrefs.GetStringByKey(UserPrefsKey.key_last_known_quests).Split(','));
        List<string> cur_known = new List<string>();
        for (int i = 0; i < data.Quests.Count; i++)
        {
            MapQuestButton bt = null;

            if(i < bts_quests.Count)
            {
                bt = bts_quests[ i ];
                bt.gameObject.SetActive(true);
            }
            else
            {
                bt = Instantiate(questButtonSample);
                bt.transform.parent = bt_quest_parent;
                // New buttons step back 0.1 on z per index, so later quests sit behind earlier
                // ones.
                bt.transform.localPosition = Vector3.back * i * 0.1f;
                bt.name = "quest_" + i;
                bt.cam = scrollCam.GetComponent<Camera>();
                bts_quests.Add(bt);

                // Checked only when a button is first created: if the completed quest is the
                // stored current quest, that key is cleared so FocusOnNewQuest picks a new one.
                if(data.Quests[i].Status == QuestStatus.Completed)
                {
                    if(data.Quests[i].QuestID.ToString().Equals(UserPrefs.GetStringByKey(UserPrefsKey.key_map_current_quest_id)))
                        UserPrefs.RemoveKey(UserPrefsKey.key_map_current_quest_id);
                }
            }
            cur_known.Add(data.Quests[i].QuestID.ToString());
            
            
            if(!lknown.Contains(data.Quests[ i ].QuestID.ToString()))
            {
                data.Quests[i].Status = QuestStatus.InProgress;
                unknownQ.Add(data.Quests[ i ].QuestID.ToString());
            }
            
            bt.Quest = data.Quests[ i ];
        }
        // Replaces the known list with this visit's ids, so the same quests count as new only
        // once.
        UserPrefs.SetStringWithKey(UserPrefsKey.key_last_known_quests, string.Join(",", cur_known.ToArray()));
        
        // Hides pooled buttons beyond the current quest count.
        if(bts_quests.Count > data.Quests.Count)
        {
            for (int i = data.Quests.Count; i < bts_quests.Count; i++)
            {
                bts_quests[i].gameObject.SetActive(false);
            }
        }
    }
    private bool focusedCompleteQuest = false;
    
	public void FocusOnCompleteQuest()
    {
        if (focusedCompleteQuest)
            return;
        focusedCompleteQuest = true;
        
        ToogleInputEnabled(false);
        bt_quest_parent.gameObject.SetActive(true);

        // Looks in MapQuestButton.items rather than bts_quests; ini_quests has left at most one
        // completed quest in data.Quests.
        MapQuestButton bt = MapQuestButton.items.Find((obj) => { return obj.Quest.Status == QuestStatus.Completed; });
        if(bt == null)//show current region
        {
			// No completed quest: shows the saved region, or else the first region, then goes to
			// FocusOnNewRegion. With no saved region and no regions it goes there directly.
			if (UserPrefs.HasKey(UserPrefsKey.key_map_open_region))
			{
				matrixFogOfWar.SetRegion(UserPrefs.GetStringByKey(UserPrefsKey.key_map_open_region), self.FocusOnNewRegion);
			}
			else if(data.Regions.Count == 0)
            {
                FocusOnNewRegion();
            }
            else
            {
                matrixFogOfWar.SetRegion(data.Regions.First().skin, self.FocusOnNewRegion);
            }
        }
        // already seen complete quest
        else if (UserPrefs.HasKey(UserPrefsKey.key_map_last_quest_id) && UserPrefs.GetStringByKey(UserPrefsKey.key_map_last_quest_id).Equals(bt.Quest.QuestID.ToString()))
        {
            // Completed quest already shown on an earlier visit: hides its button at once with
            // zero fade time and turns off auto fade before the same region step.
            bt.Fade(false, 0);
            bt.autoFade = false;

            if (UserPrefs.HasKey(UserPrefsKey.key_map_open_region))
            {
                matrixFogOfWar.SetRegion(UserPrefs.GetStringByKey(UserPrefsKey.key_map_open_region), self.FocusOnNewRegion);
            }
            else if (data.Regions.Count == 0)
            {
                FocusOnNewRegion();
            }
            else
            {
                matrixFogOfWar.SetRegion(data.Regions.First().skin, self.FocusOnNewRegion);
            }
        }
        // new quest
        else
        {
            // First time this completed quest is seen: its id is recorded so the next visit takes
            // the branch above, and the button fades out before regions are checked. With no saved
            // region and no regions the fade is skipped.
            UserPrefs.SetStringWithKey(UserPrefsKey.key_map_last_quest_id, bt.Quest.QuestID.ToString());
            
            //new region need to be unfogged
            if (UserPrefs.HasKey(UserPrefsKey.key_map_open_region))
            {
                matrixFogOfWar.SetRegion(UserPrefs.GetStringByKey(UserPrefsKey.key_map_open_region), self.FadeOutCompleteQuest);
            }
            else if (data.Regions.Count == 0)
            {
                FocusOnNewRegion();
            }
            else
            {
                matrixFogOfWar.SetRegion(data.Regions.First().skin, self.FadeOutCompleteQuest);
            }
        }
    }
    
    void FadeOutCompleteQuest()
    {
        MapQuestButton bt = MapQuestButton.items.Find((obj) => { return obj.Quest.Status == QuestStatus.Completed; });
        // Moves the camera to the completed quest, fades its button out over animTime, then goes
        // on to FocusOnNewRegion once the fade has had animTime.
        scrollCam.MovePosition(bt.CenterPosition, () =>
        {
            bt.Fade(false, animTime);
            bt.autoFade = false;
            
            TweenEngine.Instance.InvokeDelayed(() =>
            {
                FocusOnNewRegion();
                return false;
            }, animTime);
        }, GetMoveTime(scrollCam.transform.position, bt.CenterPosition));
    }
    
    void FocusOnNewRegion()
    {
        int rCount = data.Regions.Count;
        // A new region counts only when a region was saved and the last region's skin differs from
        // it. On the first visit nothing is saved, so there is no camera trip, but the last region
        // is still saved below.
        if(rCount != 0 && UserPrefs.HasKey(UserPrefsKey.key_map_open_region) && UserPrefs.GetStringByKey(UserPrefsKey.key_map_open_region) != data.Regions[rCount - 1].skin)
        {// THERE ARE NEW REGIONS
            // Region grid coordinates are scaled by posAmplifier, with Y flipped, in the camera
            // parent's space, then turned into a world point for MovePosition.
            Vector3 to  = scrollCam.transform.parent.TransformPoint( new Vector3(data.Regions[rCount - 1].X * MapQuestButton.posAmplifier,
                                                                                 data.Regions[rCount - 1].Y * -MapQuestButton.posAmplifier, 0 ));
            scrollCam.MovePosition(to, ()=>
                {
                    matrixFogOfWar.SetRegion(data.Regions[rCount - 1].skin, FocusOnNewQuest);
                }, GetMoveTime(scrollCam.transform.position, to)
            );
        }
        else
        {// THERE AREN'T ANY NEW REGIONS
            FocusOnNewQuest();
        }
        
        // UPDATE PREV
        if (rCount != 0)
        {
            // Saved right away, before the camera move and reveal finish, so the next entry treats
            // this region as already open.
            UserPrefs.SetStringWithKey(UserPrefsKey.key_map_open_region, data.Regions [rCount - 1].skin );
        }
    }
    
    /// <summary>
    /// Quest ids added by ini_quests for quests missing from the last known list; FocusOnNewQuest
    /// reorders and animates them.
    /// </summary>
    List<string> unknownQ = new List<string>();
    void FocusOnNewQuest()
    {
        string currentQuestID = UserPrefs.HasKey(UserPrefsKey.key_map_current_quest_id) ?
            UserPrefs.GetStringByKey(UserPrefsKey.key_map_current_quest_id) : null;
        
        if (currentQuestID == null)
        { // THERE WAS NO CURRENT QUEST ----------------------

            // Without a current quest, new quests are revealed one after another and the last of
            // them becomes the current quest.
            if (unknownQ.Count != 0)
            {// THERE ARE NEW QUESTS
                
                if (unknownQ.Count == 1)
                {
                    UserPrefs.SetStringWithKey(UserPrefsKey.key_map_current_quest_id, unknownQ[0]);
                }
                else if (unknownQ.Count > 1)
                {
                    // LOOK FOR THE LAST ONE QUEST
                    for (int i = unknownQ.Count - 1; i >= 0; i--)
                    {
                        // Searching from the end, the first Quest-type entry that is not already
                        // last is swapped to the end. For [a(Quest), b, c] with b and c of other
                        // types, the result is [c, b, a].
                        if (bts_quests.Find(obj => obj.Quest.QuestID.ToString().Equals (unknownQ[i]) ).Quest.Type == QuestType.Quest
                            && i != (unknownQ.Count-1) )
                        {
                            string sw = unknownQ[i];
                            unknownQ[i] = unknownQ[unknownQ.Count - 1];
                            unknownQ[unknownQ.Count - 1] = sw;
                            break;
                        }
                    }
                }

                //FocusOnQuest(also set current quest), the first unknowk on previus configuration
                for (int i = 0; i < unknownQ.Count; i++)
                {
                    // The Find lambda runs at once with this iteration's i. The delayed lambda
                    // below only uses mqbt and lastQ, which are declared inside the loop body and
                    // so are separate for each pass. It must not read i, since one i is shared by
                    // all passes.
                    MapQuestButton mqbt = MapQuestButton.items.Find(obj => obj.Quest.QuestID.ToString().Equals(unknownQ[i]));
                    bool lastQ = i == unknownQ.Count - 1;

                    TweenEngine.Instance.InvokeDelayed(()=>
                    {
                        MapQuestButton bt = mqbt;
                        bool lastAnim = lastQ;
                        scrollCam.MovePosition(bt.CenterPosition, () =>
                            {
                                bt.Fade(true, animTime);
                                TweenEngine.Instance.InvokeDelayed(()=> {
                                    // after fade in complete
                                    if (lastAnim)
                                        ToogleInputEnabled(true);
                                    bt.autoFade = true;
                                    return false;
                                    }, animTime);
                            }, animTime);
                        return false;
                    }, animTime * i * 2);

                    if (lastQ)
                        UserPrefs.SetStringWithKey(UserPrefsKey.key_map_current_quest_id, mqbt.Quest.QuestID.ToString());
                }
            }
            else
            { // THERE ARE NOT ANY NEW QUESTS
                ToogleInputEnabled(true);
            }
        }
        else//focus to current quest
        {
            MapQuestButton mqbt = MapQuestButton.items.Find(obj => obj.Quest.QuestID.ToString().Equals(currentQuestID));
            
            if (mqbt != null)
            {
                    // Existing current quest: the camera glides to its button, which pulses to 1.1
                    // times its scale and back, and input returns when the camera arrives.
                    scrollCam.MovePosition(mqbt.CenterPosition, ()=> {
                        Tween.Create(mqbt.transform, TweenParam.Scale, 0.2f)
                        .RangeEnd(mqbt.transform.localScale * 1.1f)
                        .LerpMode( TweenMode.Smooth )
                        .WrapMode( TweenWrapMode.PingPongOnce )
                        .Start();
                        
                        ToogleInputEnabled(true);
                    }, GetMoveTime(scrollCam.transform.position, mqbt.CenterPosition));
            }
            else
            { // GOING HERE FOR SOME REASON => PROCESS WITH ERROR
                // The current quest id has no button, so the chain just ends by giving input back.
                ToogleInputEnabled(true);
            }
        }
    }
    
    /// <summary>
    /// Camera move time is a tenth of the distance, clamped to 0.25 to 1 seconds. A distance of 4
    /// gives 0.4, 1 gives 0.25, and 30 gives 1. The Vector3 positions passed in lose their z here.
    /// </summary>
    float GetMoveTime(Vector2 pos1, Vector2 pos2)
    {
        float t = Vector2.Distance(pos1, pos2) / 10;

        return Mathg.Clamp(t, 0.25f, 1f);
    }
    
    
    void ToogleInputEnabled(bool _enabled)
    {
        scrollCam.scrollEnabled = _enabled;
        R.InputEnabled = _enabled;
        
        if(_enabled)
        {
            // Invoke finds the method by name, so renaming CheckAndShowUnlocks stops unlocks
            // silently. This runs every time input is enabled, and the IsUnlocked checks stop
            // repeat popups.
            Invoke("CheckAndShowUnlocks", 0.25f);
        }
    }


	/// <summary>
	/// Rows pair a quest id (column 0) with the feature name (column 1) that CheckAndShowUnlocks
	/// switches on.
	/// </summary>
	private string[,] questIDSceneID = new string[,]{
		{"t01_tutor_02", "Blacksmith"},{"t01_tutor_03", "Temple"},{ "t01_camp_01", "Lottery" },
		{ "t01_camp_02", "ShopUnits"},{ "t01_camp_03", "Training"},{ "t01_camp_06", "Vault" },{ "t01_camp_151", "Heroes" }
	};
    
    void CheckAndShowUnlocks()
    {
        // Uses the single completed quest left by ini_quests; with none, nothing is unlocked.
        MapQuestButton bt = bts_quests.Find((obj) => { return obj.Quest.Status == QuestStatus.Completed; });
        if (bt != null)
        {
            string cquestID = bt.Quest.QuestID.ToString();

            for (int x = 0; x < questIDSceneID.GetLength(0); x++)
            {
                if (questIDSceneID[x, 0].Equals(cquestID))
                {
                    Utils.printFormat("CheckAndShowSceneUnlocks.sid : {0} => {1}", x, questIDSceneID[x, 1]);
                    switch (questIDSceneID[x, 1])
                    {
                        case "Blacksmith":
                            // Each feature is marked unlocked before its popup shows, so a later
                            // call sees it as unlocked and skips it.
                            if (!AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockBlacksmith))
                            {
                                AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockBlacksmith);
								UnlockHanlder.self.Show(AchievementsManager.Instance[AchievementIndex.UnlockBlacksmith]);
                            }
                            break;
                        case "Temple":
                            if (!AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockTemple))
                            {
                                AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockTemple);
								UnlockHanlder.self.Show(AchievementsManager.Instance[AchievementIndex.UnlockTemple]);
							}
                            break;
						case "Lottery":
							if (!AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockLottery))
							{
								AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockLottery);
								UnlockHanlder.self.Show(AchievementsManager.Instance[AchievementIndex.UnlockLottery]);
							}
							break;
						case "ShopUnits":
							if (!AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockMercenaries))
							{
								AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockMercenaries);
								UnlockHanlder.self.Show(AchievementsManager.Instance[AchievementIndex.UnlockMercenaries]);
							}
							break;
						case "Training":
							if (!AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockTraining))
							{
								AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockTraining);
								UnlockHanlder.self.Show(AchievementsManager.Instance[AchievementIndex.UnlockTraining]);
							}
							break;
						case "Vault":
							if (!AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockVault))
							{
								AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockVault);
                                UnlockHanlder.self.Show(AchievementsManager.Instance[AchievementIndex.UnlockVault]);
							}
							break;
					}
                }
            }

            // If an unlock popup is now showing, menu refresh and tutorial step State_11_00 wait
            // for it to hide.
            if (UnlockHanlder.self.Performing)
            {
				UnlockHanlder.self.pop.OnDidHide += OnBlacksmithUnlockedHided;
            }
        }
    }

    /// <summary>
    /// Runs after any unlock popup hides, not only the blacksmith one, and unsubscribes first so it
    /// runs once for each subscription.
    /// </summary>
    void OnBlacksmithUnlockedHided()
    {
        UnlockHanlder.self.pop.OnDidHide -= OnBlacksmithUnlockedHided;

        if (TutorialManager.Instance.CurrentStep == TutorialStep.State_11_00)
            TutorialBehaviour.self.PerformTutorialStep(TutorialManager.Instance.CurrentStep);
        AETopMenu.self.notifyHandler.UpdateItems();
        FastMenu.self.Refresh();
    }
    
    //##########################################################################
    //  HEAL
    //##########################################################################
    public void HealOnMap()
	{
		// Shows the heal result with three localized texts and the "a163" argument; OnReceiveData
		// hooks its hide to resume the focus chain.
		TemplePopupEffectApplied.self.Show(LocalLang.findTextWithStringId("txt_heal_done_top_nam"), LocalLang.findTextWithStringId("txt_heal_done_nam"),
            LocalLang.findTextWithStringId("txt_heal_done_desc"), "a163");
    }
    
    public static SceneMap self = null;
}
