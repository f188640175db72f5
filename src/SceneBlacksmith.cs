/*
 * Runs the blacksmith screen. On Enter it fetches the schematics data from the server, replaces
 * any null lists with empty ones and feeds the scroll view through the two delegates set in Start.
 * ButtonClick turns popup button actions into learn, remove, add-slot and craft requests. Each
 * response handler deducts gems locally, logs analytics and calls refresh_ui to re-sort and
 * redraw. The static self is set in Awake and cleared in OnDestroy, and the tutorial and
 * ButtonClick read data through it.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SceneBlacksmith : Chamber
{
	private static readonly int itemsPerRow = 5;

	public int SlotsCount { get; private set; }
	/// <summary>
	/// Looks up the price of the next blacksmith level: with bsLevel 2 it takes the bsUpCost entry
	/// whose level is 3.
	/// </summary>
	private int CostBSUpgrade { get { return data.bsUpCost.Find(obj => obj.level == data.bsLevel + 1).price; } }

	/// <summary>
	/// Counts learned schematics, and gives 0 while data is null before the first response.
	/// </summary>
	public int UsedSlotsCount { get { return data == null ? 0 : data.schemas.FindAll(obj => obj.isLearned).Count; } }

	// ------- INSPECTOR VARIABLES ---------------
	public AEScrollViewHandler scrollViewLearnedSchematics;
	public TextMeshPro lb_title;
	public TextMeshPro lb_bs_lvl_slots_count;
	public Color c_bs_lvl_and_slots_bar;
	public tk2dBaseSprite top_icon;
	public TextMeshPro lb_add_schem_slot_cost;
	public TextMeshPro lb_player_lvl_to_bs_lvl_up;
	public TextMeshPro lb_pop_bs_up_price;
	public TextMeshPro[] lb_ess_count;
	// -------------------------------

	public static SceneBlacksmith self;

	/// <summary>
	/// Holds the last schematics response, and is null from the start of Enter until that response
	/// arrives.
	/// </summary>
	public RequestBlacksmithSchematics.Data data;
	/// <summary>
	/// Holds the craft response between the server reply and on_craft_complete, which reads it and
	/// sets it back to null.
	/// </summary>
	private RequestBlacksmithCraft.Data craftData;

	protected override void Awake()
	{
		base.Awake();
		self = this;
	}

	protected override void Start()
	{
		base.Start();
		// The scroll view asks these delegates for its row count and row content whenever
		// ReloadData runs.
		scrollViewLearnedSchematics.del_ItemsCount = ItemsCount;
		scrollViewLearnedSchematics.del_SetItemAtRow = SetItemAtRow;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		self = null;
	}

	protected override void Enter()
	{
		// With data null, ItemsCount gives one row and SetItemAtRow passes null, so the list shows
		// a single empty row while the request is pending.
		data = null;
		scrollViewLearnedSchematics.ReloadData();

		AETopMenu.OnLeaveSceneDelegated = () => AE.Utils.LoadLastLevel();
		AETopMenu.self.RequestData(finilize => // load blacksmith
			{
				AE.UnifiedRequest.Instance.AppendRequest(AE.RequestMode.BlacksmithSchemas);
				AE.UnifiedRequest.Instance.Send(data =>
					{
						// base.Enter is deferred until the schematics response arrives.
						base.Enter();

						this.data = data.BlacksmithSchemas;
						lb_add_schem_slot_cost.text = this.data.costAddSlotsGems.ToString();
						SlotsCount = this.data.schemSlotsCount;

						// Empty lists replace missing ones so later Find, FindAll, Sort and Count
						// calls have a list to work on.
						if (this.data.schemas == null)
							this.data.schemas = new InventoryItemInfoList();
						
						if (this.data.bsUpCost == null)
							this.data.bsUpCost = new BSPriceForLevelList();

						if (this.data.craftMats == null)
							this.data.craftMats = new MaterialIDCountList();

						foreach (InventoryItemInfo schema in this.data.schemas) // change the itemCount from 0 to 1
							schema.itemCount = 1;
						
						// Only the read of Instance matters here, because the local is never used.
						// Exit pairs it with BlacksmithCraftAnimation.Destroy.
						BlacksmithCraftAnimation dummy = BlacksmithCraftAnimation.Instance;
						refresh_ui();

						finilize();

						// Try perform the BlacksmithTutorialCraft
						if (!UserPrefs.GetBoolWithKey(UserPrefsKey.key_bs_tut_passed))
						{
							// Added only after refresh_ui and finilize, because Perform reads the
							// BlacksmithCollectionUI at index 0, which the scroll view fills.
							this.gameObject.AddComponent<BlacksmithTutorialCraft>().Perform();
						}
					}
				);
			}
		);
	}

	protected override void Exit()
	{
		BlacksmithCraftAnimation.Destroy();
		base.Exit();
	}

	private void removeCraftedEssences()
	{
		// For each material of the crafted item, subtracts the required count from the local
		// stock: 5 owned with ccount 2 leaves 3.
		foreach (InventoryItemInfo item in BlacksmithPopupCraft.self.CraftItem.items)
		{
			MaterialIDCount f = data.craftMats.Find(i => i.id.Equals(item.Id.ToString()));
			f.count -= item.ccount;
		}
	}

	private void refresh_ui()
	{
		// Orders learned schematics before unlearned ones. Two learned or two unlearned items
		// compare equal.
		if (data != null && data.schemas.Count > 0)
		{
			data.schemas.Sort((x, y) =>
				{
					if (!x.isLearned && y.isLearned)
						return 1;
					else if (x.isLearned && !y.isLearned)
						return -1;
					else
						return 0;
				}
			);
		}

		scrollViewLearnedSchematics.ReloadData();

		// Builds the text as used/total with only the slash colored by a TextMeshPro color tag: 3
		// learned of 8 slots shows as 3/8.
		lb_bs_lvl_slots_count.text = UsedSlotsCount + "<" + AE.Utils.ColorToHex(c_bs_lvl_and_slots_bar) + ">/</color>" + SlotsCount;
		
		// Resets the label to a fixed local position on every refresh.
		lb_bs_lvl_slots_count.transform.localPosition = new Vector3(8.5f, 0f, -0.01f);

		UpdateEssCount();
	}

	private int MaterialCount(string matID)
	{
		MaterialIDCount f = data.craftMats.Find(i => i.id.Equals(matID));

		// An unknown material id counts as 0.
		return (f == null ? 0 : f.count);
	}

	/// <summary>
	/// Functions for scroll
	/// </summary>
	private int ItemsCount() { return (data == null || data.schemas.Count == 0) ? 1 : data.schemas.Count; }

	/// <summary>
	/// Passes null when there are no schematics, matching the single placeholder row that
	/// ItemsCount reports.
	/// </summary>
	private void SetItemAtRow(GameObject obj, int index)
	{
		obj.GetComponent<BlacksmithCollectionUI>().SetItem((data == null || data.schemas.Count == 0) ? null
			: data.schemas[index], index);
	}

	/// <summary>
	/// Updates the scroll view as soon as the PopUpMateralCurrencyConverter is hide
	/// </summary>
	private void pop_currency_converter_on_did_hide()
	{
		scrollViewLearnedSchematics.ReloadData();
	}
	
	/// <summary>
	/// Callback event function called when the PopUp blacksmith_upgrade will show
	/// </summary>
	private void pop_blacksmith_updt_on_will_show()
	{
		lb_pop_bs_up_price.text = CostBSUpgrade.ToString();
	}

	/// <summary>
	/// Stops the looped craft animation and consumes craftData. This runs either directly or after
	/// a delay, depending on how fast the server answered.
	/// </summary>
	private bool on_craft_complete()
	{
		BlacksmithCraftAnimation.Instance.spine_anim.loop = false;
		BlacksmithCraftAnimation.Instance.spine_anim.AnimationName = String.Empty;
		BlacksmithCraftAnimation.Instance.gameObject.SetActive(false);

		print(craftData);
		InventoryItemInfoList l = craftData.items;
		craftData = null;

		// An empty item list still ends the animation, but grants nothing and leaves materials and
		// gems unchanged.
		if (l.Count > 0)
		{
			// Only the first returned item is granted and shown.
			NewEquipmentManager.Instance.AddEqupimentItems(l[0]);
			AEItemReceivedPopup.ShowItem(l[0]);

			removeCraftedEssences();

			UpdateEssCount();

			// The gem cost comes from the craft popup's current CraftItem, so the popup must still
			// hold the item that was sent for crafting.
			AETopMenuGems.self.UpdateGems(AETopMenuGems.self.Gems - BlacksmithPopupCraft.self.CraftItem.costCraft);
			
			GoogleAnaliticsComponent.Instance.LogEvent(
				"currency_gems",
				"spent",
				BlacksmithPopupCraft.self.CraftItem.itemID,
				BlacksmithPopupCraft.self.CraftItem.costCraft
			);

			GoogleAnaliticsComponent.Instance.LogEvent(
				"craft",
				BlacksmithPopupCraft.self.CraftItem.itemID,
				l[0].itemID,
				0
			);
			GA.FirstPurchaseForGemsAndAfterGemsPurchase(BlacksmithPopupCraft.self.CraftItem.itemID, BlacksmithPopupCraft.self.CraftItem.costCraft);

			scrollViewLearnedSchematics.ReloadData();
		}

		return false;
	}

	private void response_learn_schematic(AE.UnifiedRequest.Output data)
	{
		AESoundManager.Instance.PlaySFX("tap_learn");
		AESoundManager.Instance.PlaySFX("buy_with_gems");

		// The server output is not read here. The cost comes from the locally held
		// costLearnSchematicGems.
		AETopMenuGems.self.UpdateGems(AETopMenuGems.self.Gems - this.data.costLearnSchematicGems);

		GoogleAnaliticsComponent.Instance.LogEvent(
			"currency_gems",
			"spent",
			"service_learn_schematic",
			this.data.costLearnSchematicGems
		);

		GA.FirstPurchaseForGemsAndAfterGemsPurchase("service_learn_schematic", this.data.costLearnSchematicGems);

		// Marks the selected item as learned, so the selection must not change while the request
		// is pending. refresh_ui then sorts the item into the learned group.
		BlacksmithCollectionUI.SelectedItem.item.isLearned = true;
		refresh_ui();
	}

	private void response_add_schematic_slots(AE.UnifiedRequest.Output data)
	{
		AESoundManager.Instance.PlaySFX("schematic_open");
		AETopMenuGems.self.UpdateGems(AETopMenuGems.self.Gems - this.data.costAddSlotsGems);

		GoogleAnaliticsComponent.Instance.LogEvent(
			"currency_gems",
			"spent",
			"service_expansion_library",
			this.data.costAddSlotsGems
		);
		GA.FirstPurchaseForGemsAndAfterGemsPurchase("service_expansion_library", this.data.costAddSlotsGems);

		// Takes the new slot total from the server response instead of adding to the old value.
		SlotsCount = data.BlacksmithAddSlots.SlotsCount;
		refresh_ui();
	}

	private void response_delete_schematic(AE.UnifiedRequest.Output data)
	{
		GoogleAnaliticsComponent.Instance.LogEvent(
			"schematic",
			"scrap",
			BlacksmithCollectionUI.SelectedItem.item.itemID,
			0
		);

		AESoundManager.Instance.PlaySFX("tap_scrap");
		// Drops the selected schematic from the local list, and refresh_ui redraws the scroll view
		// without it.
		this.data.schemas.Remove(BlacksmithCollectionUI.SelectedItem.item);
		refresh_ui();
	}

	/// <summary>
	/// Check if the player has at least one especific material to use in the craft
	/// </summary>
	/// <param name="matItem"></param>
	/// <returns></returns>
	public bool HasMaterialForCraft(InventoryItemInfo matItem)
	{
		MaterialIDCount f = data.craftMats.Find(i => i.id.Equals(matItem.Id.ToString()));

		// A material is usable only if the owned count reaches the required ccount: 3 owned
		// against 4 needed gives false, and a missing entry gives false.
		return f == null ? false : f.count >= matItem.ccount;
	}

	/// <summary>
	/// Gets the especific material count
	/// </summary>
	/// <param name="matItem"></param>
	/// <returns></returns>
	public int MaterialCount(InventoryItemInfo matItem)
	{
		return MaterialCount(matItem.Id.ToString());
	}

	/// <summary>
	/// Checks if a schematic is learned
	/// </summary>
	/// <param name="itemID"></param>
	/// <returns></returns>
	public bool IsLearned(string itemID)
	{
		// Matches schematics by comparing the Id string with itemID.
		InventoryItemInfo f = data.schemas.Find(obj => obj.Id.ToString().Equals(itemID));
		return f.isLearned;
	}

	public void UpdateEssCount()
	{
		// Label i shows ess[i], so the lb_ess_count entries must follow the order fire, wind, ice,
		// stone, spirit.
		int[] ess = new int[] {
			MaterialCount("itm_ess_01_fire"),
			MaterialCount("itm_ess_02_wind"),
			MaterialCount("itm_ess_03_ice"),
			MaterialCount("itm_ess_04_stone"),
			MaterialCount("itm_ess_05_spirit")
		};

		for (int i = 0; i < lb_ess_count.Length; i++)
		{
			float fontSize;
			// Shrinks the font as the count grows: 1500 gets 7, 250 gets 8, and exactly 100 still
			// gets 9 because both tests are strict.
			if (ess[i] > 1000)
				fontSize = 7;
			else if (ess[i] > 100)
				fontSize = 8;
			else
				fontSize = 9;

			lb_ess_count[i].fontSize = fontSize;
			lb_ess_count[i].text = ess[i].ToString();
		}
	}

	public void ButtonClick(BlacksmithButton.Action action)
	{
		switch (action)
		{
			// popUp craft schematic
			case (BlacksmithButton.Action.CancelCraft):
				AEPopup.GetPopUpByID("craft").Hide();
				break;
			// Plays the craft animation on loop while the request runs, then ends it no earlier
			// than one full animation length.
			case (BlacksmithButton.Action.Craft):
				AEPopup.GetPopUpByID("craft").Hide();

				// Play the craft animation on loop
				BlacksmithCraftAnimation.Instance.gameObject.SetActive(true);
				BlacksmithCraftAnimation.Instance.spine_anim.loop = true;
				BlacksmithCraftAnimation.Instance.spine_anim.AnimationName = "animation6";

				// Timestamp used below to measure how long the server took to answer.
				long startAnim = AE.Utils.Miliseconds;

				AE.UnifiedRequest.Instance.AppendRequest(AE.RequestMode.BlacksmithCraft);
				AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.PlayerID, PlayerInfo.sharedInstance.playerId.ToString());
				AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.CraftItemID, BlacksmithPopupCraft.self.CraftItem.Id.ToString());
				AE.UnifiedRequest.Instance.Options &= ~SagaRequest.Options.WaitForResponse;
				// Request to the server to start the crafting
				AE.UnifiedRequest.Instance.Send(data =>
				{
					craftData = data.BlacksmithCraftItems;

					// The time taken to get the response
					float waitTime = (AE.Utils.Miliseconds - startAnim);

					// The time the animation takes to end
					float timeAnim;
					// The first craft ever waits for the animation's real duration and then sets
					// the pref. Later crafts use a fixed 1900 ms.
					if (UserPrefs.GetBoolWithKey(UserPrefsKey.key_bs_anim_did_full_time))
						timeAnim = 1900;
					else
					{
						timeAnim = BlacksmithCraftAnimation.Instance.spine_anim.state.GetCurrent(0).Animation.Duration * 1000;
						UserPrefs.SetBoolWithKey(UserPrefsKey.key_bs_anim_did_full_time, true);
					}

					// Compare the time of response with the time of animation, and so Schedule the delayed callback
					if (waitTime < timeAnim)
						AE.TweenEngine.Instance.InvokeDelayed(on_craft_complete, (timeAnim - waitTime) / 1000);
					else
						on_craft_complete();
				});

				break;



			// popUp blacksmith
			case (BlacksmithButton.Action.GoUnlearnedSchematics):
				// Both navigation actions only play a 0.5 second splash here.
				SplashOverlay.self.Splash(0.5f);
				break;
			case (BlacksmithButton.Action.GoCraftSchematics):
				SplashOverlay.self.Splash(0.5f);
				break;



			// popUp select blacksmith schematic
			case (BlacksmithButton.Action.LearnSchematic):
				BlacksmithPopupAddSchematic.self.ShowItem(BlacksmithCollectionUI.SelectedItem.item);
				break;
			case (BlacksmithButton.Action.DoLearn):
				AEPopup.GetPopUpByID("add_schematic").Hide();

				// The popup is hidden in both branches. With too few gems no request is sent and
				// the no-funds popup opens.
				if (AETopMenuGems.self.Gems < SceneBlacksmith.self.data.costLearnSchematicGems)
				{
					AENoFunds.self.Show(AENoFunds.Mode.Gems);
				}
				else
				{
					AE.UnifiedRequest.Instance.AppendRequest(AE.RequestMode.BlacksmithLearnSchema);
					AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.PlayerID, PlayerInfo.sharedInstance.playerId.ToString());
					AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.CraftItemID, BlacksmithCollectionUI.SelectedItem.item.Id.ToString());
					AE.UnifiedRequest.Instance.Send(response_learn_schematic);
				}
				break;
			case (BlacksmithButton.Action.CancelLearn):
				AEPopup.GetPopUpByID("add_schematic").Hide();
				break;



			// popUp remove blacksmith schematic
			case (BlacksmithButton.Action.RemoveSchematic):
				BlacksmithPopupRemoveSchematic.self.ShowItem(BlacksmithCollectionUI.SelectedItem.item);
				break;
			case (BlacksmithButton.Action.DoRemoveSchematic):
				AEPopup.GetPopUpByID("remove_schematic").Hide();

				string itemId = BlacksmithCollectionUI.SelectedItem.item.Id;

				AE.UnifiedRequest.Instance.AppendRequest(AE.RequestMode.BlacksmithRemoveSchema);
				AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.PlayerID, PlayerInfo.sharedInstance.playerId.ToString());
				AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.CraftItemID, BlacksmithCollectionUI.SelectedItem.item.Id.ToString());
				AE.UnifiedRequest.Instance.Send(response_delete_schematic);
				break;
			case (BlacksmithButton.Action.CancelRemoveSchematic):
				AEPopup.GetPopUpByID("remove_schematic").Hide();
				break;



			// popUp increase clapboards in the library of the blacksmith
			case (BlacksmithButton.Action.AddSlots):
				AEPopup.GetPopUpByID("add_schematic_slots").Show();
				break;
			case (BlacksmithButton.Action.DoAddSlots):
				AEPopup.GetPopUpByID("add_schematic_slots").Hide();

				// Uses the same gem check as learning: with enough gems the request is sent,
				// otherwise the no-funds popup opens.
				if (data.costAddSlotsGems <= AETopMenuGems.self.Gems)
				{
					AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.PlayerID, PlayerInfo.sharedInstance.playerId.ToString());
					AE.UnifiedRequest.Instance.AppendRequest(AE.RequestMode.BlacksmithAddSlots);
					AE.UnifiedRequest.Instance.Send(response_add_schematic_slots);
				}
				else
				{
					AENoFunds.self.Show(AENoFunds.Mode.Gems);
				}
				break;
			case (BlacksmithButton.Action.CancelAddSlots):
				AEPopup.GetPopUpByID("add_schematic_slots").Hide();
				break;



			// popUp Dismiss in BS max level in the library of the blacksmith
			case (BlacksmithButton.Action.DismissBSMaxLevel):
				AEPopup.GetPopUpByID("bs_max_level").Hide();
				break;
		}
	}

}
