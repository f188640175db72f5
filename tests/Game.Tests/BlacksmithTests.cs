/*
 * Drives the blacksmith scene through clicks and timed steps. Enter loads the scene and builds the
 * top menu with level, gems and social buttons. It also adds six popups, a hidden template row for
 * the schematic list and the scene with its labels, then steps twice for the server to answer.
 * Tests click rows and popup buttons, wait for popups and the craft animation, then compare labels
 * and top-menu gems with the server JSON under players and blacksmith/players/p-1001.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using AE;
using TMPro;
using UnityEngine;
using Xunit;
using Act = BlacksmithButton.Action;

namespace Game.Tests {
	/// <summary>
	/// The blacksmith scene and its tutorial, with the top menu, list and popups as GameObjects
	/// stepped by the engine loop, a fresh server and fresh preferences.
	/// </summary>
	public class BlacksmithTests : PlayerTest {
		/// <summary>
		/// Set by Enter and read for the slot and essence labels and the slot count.
		/// </summary>
		SceneBlacksmith scene;

		/// <summary>
		/// Adds a BlacksmithButton with the given action under the parent; Click later finds it
		/// through FindByAction by that action.
		/// </summary>
		static BlacksmithButton Button(Transform parent, Act action) {
			return TestGraph.Part<BlacksmithButton>(parent, b => b.action = action);
		}

		/// <summary>A popup placed at x = 10, with buttons for the actions.</summary>
		static GameObject Popup(string id, params Act[] actions) {
			GameObject g = new GameObject(id);
			g.transform.position = new Vector3(10f, 0f, 0f);
			g.AddComponent<AEPopup>().id = id;
			foreach (Act action in actions) Button(g.transform, action);
			return g;
		}

		/// <summary>
		/// A popup counts as shown only when its x scale is exactly 1.
		/// </summary>
		static bool Shown(string id) {
			return AEPopup.GetPopUpByID(id).transform.localScale.x == 1f;
		}

		static void Click(Act action) {
			TestGraph.Click(BlacksmithButton.FindByAction(action));
		}

		static void Step(float seconds) {
			EngineLoop.Step(seconds);
		}

		static BlacksmithCollectionUI Row(int index) {
			return BlacksmithCollectionUI.FindByIndex(index);
		}

		/// <summary>
		/// The blacksmith record of the seeded player, which tests edit before Enter to change the
		/// starting state.
		/// </summary>
		static JsonNode Smith {
			get { return GameServer.Server.Data["blacksmith"]["players"]["p-1001"]; }
		}

		static long ServerGems {
			get { return (long)GameServer.Server.Data["players"][0]["gems"]; }
		}

		/// <summary>Goes to the blacksmith scene (top menu, list, popups) and lets the server answer.</summary>
		void Enter() {
			Utils.LoadLevelAsync("Blacksmith");
			TestGraph.Part<AETopMenu>(null, menu => {
				Transform t = menu.transform;
				menu.bt_back = new GameObject("back");
				menu.stamina_layout = new GameObject("stamina");
				menu.notifyHandler = TestGraph.Part<AETopMenuNotifyHandler>(t, h => h.mask = TestGraph.Part<tk2dUIMask>(t));
				TestGraph.Part<AETopMenuLevel>(t, l => { l.lb_level = TestGraph.Part<TextMeshPro>(t); l.mask = TestGraph.Part<tk2dUIMask>(t); l.rank = TestGraph.Part<tk2dBaseSprite>(t); });
				TestGraph.Part<AETopMenuGems>(t, g => { g.lb_gems_count = TestGraph.Part<TextMeshPro>(t); g.lb_anim_change = TestGraph.Part<TextMeshPro>(t); g.icon_anim_change = TestGraph.Part<tk2dBaseSprite>(t); });
				foreach (AETopMenuButton.Action social in new[] { AETopMenuButton.Action.GoFacebook, AETopMenuButton.Action.GoTwitter, AETopMenuButton.Action.GoYoutube }) {
					TestGraph.Part<AETopMenuButton>(t, b => { b.action = social; b.gameObject.AddComponent<tk2dBaseSprite>(); });
				}
			});
			// Each popup gets the buttons its flow clicks; add_schematic_slots has buttons only
			// and no popup component.
			Popup("craft", Act.Craft, Act.CancelCraft).AddComponent<BlacksmithPopupCraft>();
			Popup("add_schematic", Act.DoLearn, Act.CancelLearn).AddComponent<BlacksmithPopupAddSchematic>();
			Popup("remove_schematic", Act.DoRemoveSchematic).AddComponent<BlacksmithPopupRemoveSchematic>();
			Popup("add_schematic_slots", Act.DoAddSlots);
			Popup("no_funds").AddComponent<AENoFunds>();
			Popup("received").AddComponent<AEItemReceivedPopup>();

			// The row stays inactive as a template for the scroll view; its learn, craft and
			// remove buttons are what Row(i) exposes.
			GameObject row = new GameObject("row");
			row.SetActive(false);
			BlacksmithCollectionUI ui = row.AddComponent<BlacksmithCollectionUI>();
			ui.bt_learn = Button(row.transform, Act.LearnSchematic);
			ui.bt_craft = TestGraph.Part<AE.Button>(row.transform);
			Button(row.transform, Act.RemoveSchematic);
			scene = TestGraph.Part<SceneBlacksmith>(null, s => {
				s.scrollViewLearnedSchematics = TestGraph.Part<AEScrollViewHandler>(null, l => l.row = row);
				s.lb_bs_lvl_slots_count = TestGraph.Part<TextMeshPro>(s.transform);
				s.lb_add_schem_slot_cost = TestGraph.Part<TextMeshPro>(s.transform);
				// Five essence labels, matched in order to the five counts the craft test reads.
				s.lb_ess_count = Enumerable.Range(0, 5).Select(i => TestGraph.Part<TextMeshPro>(s.transform)).ToArray();
			});
			Step(0.1f);
			Step(0.1f);
		}

		/// <summary>
		/// Opens the craft popup for the first row, waits 0.5 s for it and confirms the craft.
		/// </summary>
		void Craft() {
			TestGraph.Click(Row(0).bt_craft);
			Step(0.5f);
			Click(Act.Craft);
			Step(0.1f);
		}

		/// <summary>
		/// With the tutorial marked passed, the learned shield leads the list, showing one learned
		/// of two slots, and the player has 25 gems. Crafting plays animation6, and the item popup
		/// appears only after 2.5 s. It costs 2 gems (25 to 23 locally and on the server) and 3 of
		/// the fourth essence (4 to 1).
		/// </summary>
		[Fact]
		public void J28_BlacksmithListsLearnedSchematicsFirstAndCraftsAnItem() {
			UserPrefs.SetBoolWithKey(UserPrefsKey.key_bs_tut_passed, true);
			Enter();
			Assert.Equal("sch_shield_01", Row(0).item.Id);
			Assert.True(Row(0).bt_craft.gameObject.activeSelf && !Row(1).bt_craft.gameObject.activeSelf && Row(1).bt_learn.gameObject.activeSelf);
			Assert.Equal("1<#00000000>/</color>2", scene.lb_bs_lvl_slots_count.text);
			Assert.Equal(new[] { "5", "0", "0", "4", "1" }, scene.lb_ess_count.Select(l => l.text));
			Assert.Equal(25, AETopMenuGems.self.Gems);

			Craft();
			Assert.True(BlacksmithCraftAnimation.Instance.gameObject.activeSelf);
			Assert.Equal("animation6", BlacksmithCraftAnimation.Instance.spine_anim.AnimationName);
			Step(2f);
			Assert.Null(AEItemReceivedPopup.self.item);
			Step(0.5f);
			Assert.Equal("itm_shield_01", AEItemReceivedPopup.self.item.itemID);
			Assert.False(BlacksmithCraftAnimation.Instance.gameObject.activeSelf);
			Assert.Equal("1", scene.lb_ess_count[3].text);
			Assert.Equal(23, AETopMenuGems.self.Gems);
			Assert.Equal(23, ServerGems);
			Assert.Equal("itm_shield_01", (string)GameServer.Server.Data["players"][0]["items"][0]["itemID"]);
			Assert.Equal(1, (int)Smith["craftMats"][2]["count"]);
		}

		/// <summary>
		/// Unlearning schematic 2 on the server puts the sword first and starts the tutorial. The
		/// guide hand moves to x 11 while the learn popup is open and back to 1 after cancel.
		/// Learning and crafting then store the tutorial as passed and remove its component.
		/// </summary>
		[Fact]
		public void J28_TutorialLeadsThroughLearningAndCraftingThenIsStoredAsPassed() {
			Smith["schematics"][2]["isLearned"] = false;
			Enter();
			BlacksmithCollectionUI row = Row(0);
			Assert.Equal("sch_sword_01", row.item.Id);
			TestGraph.Click(row.bt_learn);
			Step(0.5f);
			Step(0.5f);
			Assert.Equal(11f, TutorialHandControl.Instance.transform.position.x, 3);
			Click(Act.CancelLearn);
			Step(0.5f);
			Assert.Equal(1f, TutorialHandControl.Instance.transform.position.x, 3);

			TestGraph.Click(row.bt_learn);
			Step(0.5f);
			Click(Act.DoLearn);
			Step(0.1f);
			Assert.True(row.item.isLearned);
			Craft();
			Assert.True(UserPrefs.GetBoolWithKey(UserPrefsKey.key_bs_tut_passed));
			Assert.Null(scene.GetComponent<BlacksmithTutorialCraft>());
			Step(2.5f);
			Assert.Equal("itm_sword_01", AEItemReceivedPopup.self.item.itemID);
		}

		/// <summary>
		/// Learning the staff costs 5 gems and fills both slots. The next learn opens the add-slots
		/// popup instead, and adding slots costs 10 gems and gives 4. With local gems forced to 3,
		/// learning opens no_funds, and the schematic and server gems stay unchanged.
		/// </summary>
		[Fact]
		public void J28_LearningAndSlotsCostGemsAndShortGemsOpenNoFunds() {
			UserPrefs.SetBoolWithKey(UserPrefsKey.key_bs_tut_passed, true);
			Enter();
			InventoryItemInfo staff = Row(1).item;
			TestGraph.Click(Row(1).bt_learn);
			Click(Act.DoLearn);
			Step(0.1f);
			Assert.True(staff.isLearned);
			Assert.True((bool)Smith["schematics"].AsArray().First(s => (string)s["Id"] == staff.Id)["isLearned"]);
			Assert.Equal(20, AETopMenuGems.self.Gems);
			Assert.Equal(20, ServerGems);
			Assert.Equal("2<#00000000>/</color>2", scene.lb_bs_lvl_slots_count.text);

			TestGraph.Click(Row(2).bt_learn);
			Step(0.5f);
			Assert.True(Shown("add_schematic_slots") && !Shown("add_schematic"));
			Click(Act.DoAddSlots);
			Step(0.1f);
			Assert.Equal(4, scene.SlotsCount);
			Assert.Equal("2<#00000000>/</color>4", scene.lb_bs_lvl_slots_count.text);
			Assert.Equal(10, ServerGems);

			AETopMenuGems.self.UpdateGems(3);
			TestGraph.Click(Row(2).bt_learn);
			Click(Act.DoLearn);
			Step(0.5f);
			Assert.True(Shown("no_funds"));
			Assert.False(Row(2).item.isLearned);
			Assert.Equal(10, ServerGems);
		}

		/// <summary>
		/// With only 2 of the essence the shield uses (it used 3 above), crafting grants no item
		/// and costs no gems. Removing the schematic then leaves two server entries, zero learned
		/// and the third row hidden.
		/// </summary>
		[Fact]
		public void J28_ScrappingRemovesASchematicAndACraftWithoutEssencesGrantsNothing() {
			UserPrefs.SetBoolWithKey(UserPrefsKey.key_bs_tut_passed, true);
			Smith["craftMats"][2]["count"] = 2;
			Enter();
			Craft();
			Step(2.5f);
			Assert.Null(AEItemReceivedPopup.self.item);
			Assert.Equal(25, AETopMenuGems.self.Gems);
			Assert.Equal(25, ServerGems);

			TestGraph.Click(BlacksmithButton.FindByAction(Act.RemoveSchematic));
			Click(Act.DoRemoveSchematic);
			Step(0.1f);
			Assert.Equal(2, Smith["schematics"].AsArray().Count);
			Assert.Equal("0<#00000000>/</color>2", scene.lb_bs_lvl_slots_count.text);
			Assert.False(Row(2).gameObject.activeSelf);
		}
	}
}
