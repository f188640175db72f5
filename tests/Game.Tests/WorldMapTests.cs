/*
 * Tests for the world map scene. Each test writes server player data, user preferences or the
 * tutorial step, then builds the scene with Map(). It then advances time with Run and checks pins,
 * the scroll camera, preference keys, popups and the loaded level. Pin, Button and Key are the
 * lookups the tests share, and Player is the JSON that both seeds the scene and records what it
 * changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using AE;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGraph;
using static Game.Tests.TopMenuTests;

namespace Game.Tests {
	/// <summary>
	/// The world map scene (SceneMap, its pins and buttons) entered as the loader opens it, with a
	/// fresh server and preferences.
	/// </summary>
	public class WorldMapTests : PlayerTest {
		public WorldMapTests() {
			// R.InputEnabled is a static flag, and several tests assert it is false partway
			// through, so each test starts with input on.
			R.InputEnabled = true;
		}

		public override void Dispose() {
			// The flag is set back on before the base cleanup, so a test that ends with input off
			// leaves it on.
			R.InputEnabled = true;
			base.Dispose();
		}

		/// <summary>
		/// The first player entry in the server's JSON data. Tests set units, quest and mercs here
		/// before Map() and read them back afterwards.
		/// </summary>
		static JsonNode Player {
			get { return GameServer.Server.Data["players"][0]; }
		}

		/// <summary>The map scene: top menu, popups, and the map with its camera, fog and pin sample.</summary>
		static SceneMap Map() {
			// Starts loading the Map level, then builds the top menu, every popup the map can
			// show, and a SceneMap with its parts wired in. The popup ids given here are the ones
			// tests look up, such as "teleport_break" through AEPopup.GetPopUpByID.
			Utils.LoadLevelAsync("Map");
			TopMenu();
			Popup<MapQuestInfoPopUp>("quest_info");
			Popup<MapDungeonInfoPopUp>("dungeon_info");
			TestGraph.Part<AEPopup>(null, p => p.id = "teleport_break");
			Popup<MapCityPopup>("city");
			Popup<UnlockHanlder>("unlock");
			// The temple popup gets its three labels and its icon; the heal test reads lb_name.
			Popup<TemplePopupEffectApplied>("temple", p => {
				p.lb_top = TestGraph.Part<TMPro.TextMeshPro>(p.transform);
				p.lb_name = TestGraph.Part<TMPro.TextMeshPro>(p.transform);
				p.lb_desc = TestGraph.Part<TMPro.TextMeshPro>(p.transform);
				p.icon = TestGraph.Part<tk2dBaseSprite>(p.transform);
			});
			TestGraph.Part<FastMenu>(null);
			Transform world = new GameObject("world").transform;
			// The holder is inactive, so the quest button sample parented to it stays hidden,
			// while pins go under the "pins" transform inside the world.
			GameObject prefabs = new GameObject("prefabs");
			prefabs.SetActive(false);
			return TestGraph.Part<SceneMap>(null, m => {
				m.questButtonSample = TestGraph.Part<MapQuestButton>(prefabs.transform);
				m.scrollCam = TestGraph.Part<AECameraScroll>(world, c => c.gameObject.AddComponent<Camera>());
				m.matrixFogOfWar = TestGraph.Part<MapMatrixFogOfWar>(world);
				m.bt_quest_parent = new GameObject("pins").transform;
				m.bt_quest_parent.parent = world;
				// The ship starts inactive; the tutorial test expects it to become active.
				m.ship = TestGraph.Part<MapShipHandler>(world, s => s.gameObject.SetActive(false));
			});
		}

		static MapQuestButton Pin(string quest) {
			// Returns the first pin in MapQuestButton.items with that quest id, or null if none
			// has it.
			return MapQuestButton.items.Find(b => b.Quest.QuestID == quest);
		}

		static MapButton Button(MapButton.Action action) {
			// A standalone MapButton with the given action and a glow object, ready for
			// TestGraph.Click.
			return TestGraph.Part<MapButton>(null, b => { b.action = action; b.glow = new GameObject("glow"); });
		}

		static string Key(UserPrefsKey key) {
			return UserPrefs.GetStringByKey(key);
		}

		[Fact]
		public void J27_EnteringTheMapFadesTheDoneQuestRevealsTheNewRegionAndQuestAndUnlocksItsBuilding() {
			// Seeded with region r00_00 open, three known quests and t01_tutor_02 as current;
			// entering should reveal t01_tutor_03 and region r00_01.
			UserPrefs.SetStringWithKey(UserPrefsKey.key_map_open_region, "r00_00");
			UserPrefs.SetStringWithKey(UserPrefsKey.key_last_known_quests, "t01_tutor_02,d01_crypt,d01_mines");
			UserPrefs.SetStringWithKey(UserPrefsKey.key_map_current_quest_id, "t01_tutor_02");
			TutorialManager.Instance.SkipToStep(TutorialStep.State_11_00);
			SceneMap map = Map();
			Run(5f);

			// The new quest is placed right after t01_tutor_02, and key_last_known_quests below is
			// rewritten in the same order.
			Assert.Equal(new[] { "t01_tutor_02", "t01_tutor_03", "d01_crypt", "d01_mines" }, MapQuestButton.items.Select(b => b.Quest.QuestID));
			MapQuestButton current = Pin("t01_tutor_03");
			Assert.Equal(Saga.Common.QuestStatus.InProgress, current.Quest.Status);
			Assert.Equal(13f, current.CenterPosition.x, 3);
			Assert.Equal(-4f, current.CenterPosition.y, 3);
			// The camera ends centred on the new current pin at (13, -4).
			Assert.Equal(current.CenterPosition.x, map.scrollCam.transform.position.x, 3);
			Assert.Equal(current.CenterPosition.y, map.scrollCam.transform.position.y, 3);
			Assert.Equal(new[] { "r00_01", "r00_01", "t01_tutor_03", "t01_tutor_02", "t01_tutor_02,t01_tutor_03,d01_crypt,d01_mines" },
				new[] { map.matrixFogOfWar.openRegion, Key(UserPrefsKey.key_map_open_region), Key(UserPrefsKey.key_map_current_quest_id),
					Key(UserPrefsKey.key_map_last_quest_id), Key(UserPrefsKey.key_last_known_quests) });
			Assert.True(R.InputEnabled);
			Assert.Equal(2, map.data.TotalLotteryKeysCount);
			Assert.Equal(5, AETopMenu.self.Info.level);

			Assert.True(AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockBlacksmith));
			Assert.True(Shown(UnlockHanlder.self));
			Assert.False(map.scrollCam.scrollEnabled);
			// Output collects the log lines. Hiding the unlock popup lets the tutorial step run
			// and turns scrolling back on.
			string[] log = TestGraph.Output(() => {
				UnlockHanlder.self.pop.Hide();
				Run(0.5f);
			});
			Assert.Contains("Tutorial step State_11_00", log);
			Assert.True(map.scrollCam.scrollEnabled);
		}

		[Fact]
		public void J30_TheMapListsTheLotteryKeysAndTheMercenaryOfferAndDropsTheOfferWhenItRunsOut() {
			AchievementsManager.Instance.MarkAsUnlocked(AchievementIndex.UnlockLottery);
			// The offer expires 7.9 s ahead. It shows 00:00:07 after the first half-second Run and
			// has run out by the end of the second Run(5f).
			Player["mercs"] = new JsonObject { ["count"] = 3, ["expires"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 7900 };
			Map();
			Run(0.5f);
			AETopMenuNotifyHandler handler = AETopMenu.self.notifyHandler;
			AETopMenuNotifyItemUI keys = handler.items[0], mercs = handler.items[1];

			// Rows in order: the lottery keys with count 2, then the mercenary offer with count 3.
			Assert.Equal(new[] { "a164 2", "a139 3" }, handler.items.Select(row => row.icon.spriteName + " " + row.red.lb_count.text));
			Assert.Equal("00:00:07", mercs.lb_timer.text);
			Assert.False(keys.lb_timer.transform.parent.gameObject.activeSelf || mercs.icon.gameObject.activeSelf);
			// The mask height drops from 10.35 to 5.85 once the mercenary row is gone, a
			// difference of 4.5.
			Assert.Equal(10.35f, handler.mask.size.y, 3);
			Run(5f);
			Assert.False(keys.lock_anim.gameObject.activeSelf);
			keys.lock_anim.Show();
			Assert.Equal(Vector3.zero, keys.lock_anim.transform.localPosition);
			Assert.Equal(1f, keys.icon.color.a);
			Assert.True(AchievementsManager.Instance.IsAnimated(AchievementIndex.UnlockLottery));
			// Clicking the mercenary row keeps the Map level loaded; only the keys row loads
			// Lottery.
			TestGraph.Click(mercs);
			Run(5f);
			Assert.False(mercs.gameObject.activeSelf);
			Assert.Equal(5.85f, handler.mask.size.y, 3);
			Assert.Equal("Map", Application.loadedLevelName);
			TestGraph.Click(keys);
			Run(0.5f);
			Assert.Equal("Lottery", Application.loadedLevelName);
		}

		[Fact]
		public void J27_ADamagedSquadIsHealedWithThePopupBeforeTheMapMoves() {
			// Unit 0 is dead and unit 1 is at 20 health. The heal sets IsAlive back to true and
			// removes the Health value.
			Player["units"][0]["IsAlive"] = false;
			Player["units"][1]["Stats"] = new JsonObject { ["Health"] = 20f };
			SceneMap map = Map();
			Run(2f);

			TemplePopupEffectApplied popup = TemplePopupEffectApplied.self;
			Assert.True(Shown(popup));
			Assert.Equal("txt_heal_done_nam", popup.lb_name.text);
			Assert.True((bool)Player["units"][0]["IsAlive"]);
			Assert.Null(Player["units"][1]["Stats"]["Health"]);
			// While the heal popup shows, input is off and no open region has been saved; the
			// region reveal only comes after the popup hides.
			Assert.False(R.InputEnabled || UserPrefs.HasKey(UserPrefsKey.key_map_open_region));

			popup.Popup.Hide();
			Run(5f);
			Assert.True(R.InputEnabled);
			Assert.Equal("r00_01", Key(UserPrefsKey.key_map_open_region));
			Assert.Equal("t01_tutor_03", Key(UserPrefsKey.key_map_current_quest_id));
		}

		[Fact]
		public void J27_TutorialStepTakesTheMapOverInsteadOfTheHeal() {
			// With this tutorial step active, the tutorial takes over the map and the heal popup
			// is not shown, even though a unit is dead.
			TutorialManager.Instance.SkipToStep(TutorialStep.State_06_03);
			Player["units"][0]["IsAlive"] = false;
			SceneMap map = null;
			string[] log = TestGraph.Output(() => {
				map = Map();
				Run(2f);
			});

			Assert.Contains("Tutorial step State_06_03", log);
			Assert.True(map.ship.gameObject.activeSelf);
			Assert.False(Shown(TemplePopupEffectApplied.self) || R.InputEnabled);
			Assert.False(UserPrefs.HasKey(UserPrefsKey.key_map_open_region));
		}

		[Fact]
		public void J27_GoQuestLeavesForTheQuestOnceThePopupHidesAndTheCameraComesBackThere() {
			SceneMap map = Map();
			Run(5f);
			MapQuestButton pin = Pin("t01_tutor_03");
			TestGraph.Click(pin);
			Run(0.5f);
			Assert.True(Shown(MapQuestInfoPopUp.self));
			Assert.Same(pin.Quest, MapQuestInfoPopUp.self.quest);
			Assert.False(map.scrollCam.scrollEnabled);

			TestGraph.Click(Button(MapButton.Action.GoQuest));
			// The click alone does not change the level; Adventures loads only after Run.
			Assert.NotEqual("Adventures", Application.loadedLevelName);
			Run(0.5f);
			Assert.Equal("Adventures", Application.loadedLevelName);
			Assert.Equal("t01_tutor_03", Key(UserPrefsKey.key_started_quest_id));
			Vector3 left = map.scrollCam.transform.position;
			// The camera position is saved as text so the map can restore it on return.
			Assert.Equal(Mathg.Vector3ToString(left), Key(UserPrefsKey.key_map_scrollcam_last_pos));

			// Resets the engine loop and builds a new map, as when coming back from the quest. Two
			// 0.1 s steps bring the camera back to the saved point at local z -75.
			EngineLoop.Reset();
			map = Map();
			EngineLoop.Step(0.1f);
			EngineLoop.Step(0.1f);
			Assert.Equal(left.x, map.scrollCam.transform.position.x, 3);
			Assert.Equal(left.y, map.scrollCam.transform.position.y, 3);
			Assert.Equal(-75f, map.scrollCam.transform.localPosition.z);
		}

		[Fact]
		public void J27_BreakingATeleportLeavesThatDungeonThenGoesToTheOneTapped() {
			// The player is inside d01_crypt by teleport. Tapping another dungeon shows the
			// teleport_break popup instead of the dungeon info.
			Player["quest"] = new JsonObject { ["QuestID"] = "d01_crypt" };
			UserPrefs.SetStringWithKey(UserPrefsKey.key_dungeon_teleported_id, "d01_crypt");
			Map();
			Run(5f);
			TestGraph.Click(Pin("d01_mines"));
			Run(0.5f);
			Assert.True(Shown(AEPopup.GetPopUpByID("teleport_break")));
			Assert.False(Shown(MapDungeonInfoPopUp.self));

			TestGraph.Click(Button(MapButton.Action.TeleportBreakOk));
			Run(1f);
			// Confirming reports leaving d01_crypt, clears the player's quest and the teleport
			// key, and starts d01_mines.
			Assert.Equal("d01_crypt", (string)GameServer.Server.Data["reports"]["left"][0]);
			Assert.Null(Player["quest"]);
			Assert.False(UserPrefs.HasKey(UserPrefsKey.key_dungeon_teleported_id));
			Assert.Equal("d01_mines", Key(UserPrefsKey.key_started_quest_id));
			Assert.Equal("Adventures", Application.loadedLevelName);
		}
	}
}
