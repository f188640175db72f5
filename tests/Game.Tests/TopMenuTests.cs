/*
 * Exercises the top menu and the popups around it through whole scenes. The helpers build the
 * GameObject trees these components are wired to, and the engine loop is stepped so their start-up
 * and timed work can run. Assertions then read back labels, static singletons, the server's player
 * record and stored preferences. EnterScene loads a scene, builds the menu, adds a TestIAP object
 * and steps once, which gives the stamina test its starting gems and stamina. Some tests change
 * shared state such as the client version or the server's gem count; the version test restores its
 * value in a finally block.
 */
using System;
using System.Collections.Generic;
using AE;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGraph;

namespace Game.Tests {
	/// <summary>
	/// The top menu, its popups and side notifications, the settings buttons and the tweens, as
	/// scenes of GameObjects stepped by the engine loop, with a fresh server and preferences.
	/// </summary>
	public class TopMenuTests : PlayerTest {
		/// <summary>
		/// Builds a root-level T and gives its GameObject an AEPopup with the given id before
		/// running the optional setUp, so setUp already sees the popup; a null setUp leaves the
		/// part as created.
		/// </summary>
		internal static T Popup<T>(string id, Action<T> setUp = null) where T : Component {
			return TestGraph.Part<T>(null, p => {
				p.gameObject.AddComponent<AEPopup>().id = id;
				if (setUp != null) setUp(p);
			});
		}

		/// <summary>
		/// Assembles the top menu with the children it is wired to: back and stamina objects, a
		/// notify handler with a mask and one row to clone, the level widget, the gems widget and
		/// three social buttons. The level mask starts 8.56 wide, and the scene test expects 4.28
		/// once the data arrives.
		/// </summary>
		internal static AETopMenu TopMenu() {
			return TestGraph.Part<AETopMenu>(null, menu => {
				Transform t = menu.transform;
				menu.bt_back = new GameObject("back");
				menu.stamina_layout = new GameObject("stamina");
				menu.notifyHandler = TestGraph.Part<AETopMenuNotifyHandler>(t, h => h.mask = TestGraph.Part<tk2dUIMask>(t));
				menu.notifyHandler.items = new List<AETopMenuNotifyItemUI> { NotifyItem(menu.notifyHandler) };
				TestGraph.Part<AETopMenuLevel>(t, l => {
					l.lb_level = TestGraph.Part<TMPro.TextMeshPro>(t);
					l.mask = TestGraph.Part<tk2dUIMask>(t, m => m.size = new Vector2(8.56f, 1f));
					l.rank = TestGraph.Part<tk2dBaseSprite>(t);
				});
				TestGraph.Part<AETopMenuGems>(t, g => {
					g.lb_gems_count = TestGraph.Part<TMPro.TextMeshPro>(t);
					g.lb_anim_change = TestGraph.Part<TMPro.TextMeshPro>(t);
					g.icon_anim_change = TestGraph.Part<tk2dBaseSprite>(t);
				});
				// Each foreach pass has its own copy of social, so each lambda sets a different
				// action; each button also gets a sprite component.
				foreach (AETopMenuButton.Action social in new[] { AETopMenuButton.Action.GoFacebook, AETopMenuButton.Action.GoTwitter, AETopMenuButton.Action.GoYoutube }) {
					TestGraph.Part<AETopMenuButton>(t, b => { b.action = social; b.gameObject.AddComponent<tk2dBaseSprite>(); });
				}
			});
		}

		/// <summary>The side notifications' row that the handler clones for each entry.</summary>
		static AETopMenuNotifyItemUI NotifyItem(AETopMenuNotifyHandler handler) {
			// The row hangs under the handler and points back to it. Its timer label sits under a
			// separate timer object parented to the row, and the lock animation has its top sprite
			// as a child.
			return TestGraph.Part<AETopMenuNotifyItemUI>(handler.transform, i => {
				Transform t = i.transform;
				i.gameObject.AddComponent<Rigidbody2D>();
				i.handler = handler;
				i.red = TestGraph.Part<RedNotifier>(t, r => r.lb_count = TestGraph.Part<TMPro.TextMeshPro>(r.transform));
				i.red_bg = new GameObject("red_bg");
				GameObject timer = new GameObject("timer");
				timer.transform.parent = t;
				i.lb_timer = TestGraph.Part<TMPro.TextMeshPro>(timer.transform);
				i.icon = TestGraph.Part<tk2dBaseSprite>(t);
				i.lock_anim = TestGraph.Part<LockAnim>(t, l => l.lockTop = TestGraph.Part<tk2dSprite>(l.transform));
			});
		}

		/// <summary>The top menu in a scene whose start asks for the top bar's data.</summary>
		static AETopMenu EnterScene(string scene) {
			// The scene load is requested before the menu exists; the single 0.1 s step then lets
			// the menu and the TestIAP object start together.
			Utils.LoadLevelAsync(scene);
			AETopMenu menu = TopMenu();
			new GameObject("scene").AddComponent<TestIAP>();
			EngineLoop.Step(0.1f);
			return menu;
		}

		[Fact]
		public void J29_SceneRequestFillsTheTopBarAndMarksTheSceneReady() {
			// Created before the scene so the test can check that the top bar's arrival hides it.
			UILoadPanel loading = new GameObject("loading").AddComponent<UILoadPanel>();
			AETopMenu menu = EnterScene("ShopUnits");
			// Two more half-second steps give the data request time to be answered and applied
			// before the checks.
			EngineLoop.Step(0.5f);
			EngineLoop.Step(0.5f);

			Assert.True(AETopMenu.IsReady);
			Assert.False(loading.gameObject.activeSelf);
			// The expected values come from the fresh server's player record: the level label,
			// rank sprite, 25 gems, stamina 28 and mercsCount 3. The level mask is halved from
			// 8.56 to 4.28.
			Assert.Equal("squad_lvl 5", AETopMenuLevel.self.lb_level.text);
			Assert.Equal("rank_01", AETopMenuLevel.self.rank.spriteName);
			Assert.Equal(4.28f, AETopMenuLevel.self.mask.size.x, 3);
			Assert.Equal("25", AETopMenuGems.self.lb_gems_count.text);
			Assert.Equal(28, StaminaManager.Instance.Stamina);
			Assert.Equal(3, menu.Info.mercsCount);

			// Local stamina and the server's gems are changed before a second request. The answer
			// raises the gems to 40 but leaves the local stamina at 5, so this refresh does not
			// overwrite stamina.
			StaminaManager.Instance.Stamina = 5;
			GameServer.Server.Data["players"][0]["gems"] = 40L;
			// RequestData hands over a finilize callback, which here is called only when the
			// UnifiedRequest answer arrives; the next step delivers it.
			menu.RequestData(finilize => UnifiedRequest.Instance.Send(data => finilize()));
			EngineLoop.Step(0.1f);
			Assert.Equal(40, AETopMenuGems.self.Gems);
			Assert.Equal(5, StaminaManager.Instance.Stamina);

			AETopMenuGold gold = TestGraph.Part<AETopMenuGold>(null, g => {
				g.goldQuantity = TestGraph.Part<TMPro.TextMeshPro>(g.transform);
				g.lb_anim_change = TestGraph.Part<TMPro.TextMeshPro>(g.transform);
				g.icon_anim_change = TestGraph.Part<tk2dBaseSprite>(g.transform);
			});
			// Right after AddGoldAnimated(100) the label still reads 1000, so the added amount is
			// not written at once.
			gold.UpdateGold(1000);
			EngineLoop.Step(0.25f);
			gold.AddGoldAnimated(100, Vector3.zero, Vector3.up);
			Assert.Equal("1000", gold.goldQuantity.text);
		}

		[Fact]
		public void J29_OldFeaturesUnlockOnceForAnOldPlayerAndNotForANewOne() {
			// ClientVersion is shared state, so the running value is saved and then restored in
			// finally, even when an assertion throws.
			Version running = PlayerInfo.sharedInstance.ClientVersion;
			PlayerInfo.sharedInstance.ClientVersion = new Version(1, 12, 48);
			try {
				// The first registration time is later than the second. With the later time the
				// lottery stays locked; with the earlier one the checker unlocks the vault.
				RequestStatusBarInfo.RequestStatusBarInfoResult info = new RequestStatusBarInfo.RequestStatusBarInfoResult { registerDateMilis = 1500000000000 };
				VersionChangesChecker.Instance.Check(info);
				Assert.False(AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockLottery));

				info.registerDateMilis = 1420070400000;
				VersionChangesChecker.Instance.Check(info);
				Assert.True(AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockVault) && AchievementsManager.Instance.IsAnimated(AchievementIndex.UnlockVault));
				// The checked version is stored as one number: 1.12.48 gives 11248 and later
				// 1.13.5 gives 11305, which matches major*10000 + minor*100 + build.
				Assert.Equal(11248, UserPrefs.GetLongByKey(UserPrefsKey.key_last_version_checked));

				// After a manual lock, a check at the same version leaves the vault locked, so the
				// unlocking runs once per version.
				AchievementsManager.Instance.Lock(AchievementIndex.UnlockVault);
				VersionChangesChecker.Instance.Check(info);
				Assert.False(AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockVault));

				// A newer client version makes the check run again, and it records the new number.
				PlayerInfo.sharedInstance.ClientVersion = new Version(1, 13, 5);
				VersionChangesChecker.Instance.Check(info);
				Assert.Equal(11305, UserPrefs.GetLongByKey(UserPrefsKey.key_last_version_checked));
			} finally {
				PlayerInfo.sharedInstance.ClientVersion = running;
			}
		}

		[Fact]
		public void J29_TopMenuButtonsOpenTheirPopupsAndGoBack() {
			// The premium popup's mode depends on the current scene, so the same button is clicked
			// once in Lottery and once in Map.
			BuyPremiumPopUp shop = Popup<BuyPremiumPopUp>("premium");
			Utils.LoadLevelAsync("Lottery");
			new GameObject("lottery").AddComponent<Chamber>();
			EngineLoop.Step(0.1f);
			AETopMenuButton premium = TestGraph.Part<AETopMenuButton>(null, b => b.action = AETopMenuButton.Action.ShowPopupPremiumCurrency);

			TestGraph.Click(premium);
			EngineLoop.Step(0.5f);
			Assert.True(Shown(shop));
			// In Lottery the popup opens for diamonds.
			Assert.Equal(BuyPremiumPopUp.Mode.Diamonds, shop.mode);

			Utils.LoadLevelAsync("Map");
			new GameObject("map").AddComponent<Chamber>();
			EngineLoop.Step(0.1f);
			TestGraph.Click(premium);
			// Clicked right after Map loads, with no step in between, the button already sets the
			// Stamina mode.
			Assert.Equal(BuyPremiumPopUp.Mode.Stamina, shop.mode);

			// LeaveScene needs a glow sprite. Clicking it returns to Lottery, the scene loaded
			// before Map.
			TestGraph.Click(TestGraph.Part<AETopMenuButton>(null, b => { b.action = AETopMenuButton.Action.LeaveScene; b.glow = TestGraph.Part<tk2dBaseSprite>(b.transform); }));
			Assert.Equal("Lottery", Application.loadedLevelName);
		}

		[Fact]
		public void J31_StaminaPopupRefillsForGemsAndRefusesWithoutThem() {
			// The scene's data request leaves 25 gems and 28 stamina, which the later checks start
			// from.
			AETopMenu menu = EnterScene("Inventory");
			AENoFunds noFunds = Popup<AENoFunds>("no_funds");
			// The two buttons are reached through the statics StaminaRefillPopupButton.bt_dismiss
			// and bt_restore, one for each action set here; the test clicks through those statics.
			StaminaRefillPopup popup = Popup<StaminaRefillPopup>("stamina_refill", p => {
				p.desc = TestGraph.Part<TMPro.TextMeshPro>(p.transform);
				p.price = TestGraph.Part<TMPro.TextMeshPro>(p.transform);
				foreach (StaminaRefillPopupButton.Action action in new[] { StaminaRefillPopupButton.Action.Dismiss, StaminaRefillPopupButton.Action.DismissRestore }) {
					TestGraph.Part<StaminaRefillPopupButton>(p.transform, b => { b.action = action; b.label = TestGraph.Part<TMPro.TextMeshPro>(b.transform); });
				}
			});
			EngineLoop.Step(0.1f);

			popup.Show();
			Assert.Equal("stamina_refill_close", StaminaRefillPopupButton.bt_dismiss.label.text);
			// With stamina already full, restore leaves the gems at 25.
			TestGraph.Click(StaminaRefillPopupButton.bt_restore);
			Assert.Equal(25, AETopMenuGems.self.Gems);

			// From 3 stamina, restore refills to 28 and takes 10 gems (25 to 15), both in the top
			// bar and in the server's record.
			StaminaManager.Instance.Stamina = 3;
			popup.Show();
			TestGraph.Click(StaminaRefillPopupButton.bt_restore);
			EngineLoop.Step(0.1f);
			Assert.Equal(28, StaminaManager.Instance.Stamina);
			Assert.Equal(15, AETopMenuGems.self.Gems);
			Assert.Equal(15, (long)GameServer.Server.Data["players"][0]["gems"]);

			// The server now holds only 5 gems while the top bar still shows 15. The request is
			// refused, and neither stamina nor the shown gems change.
			GameServer.Server.Data["players"][0]["gems"] = 5L;
			StaminaManager.Instance.Stamina = 3;
			TestGraph.Click(StaminaRefillPopupButton.bt_restore);
			EngineLoop.Step(0.1f);
			Assert.Equal(3, StaminaManager.Instance.Stamina);
			Assert.Equal(15, AETopMenuGems.self.Gems);

			// Once the top bar itself shows 5 gems, restore opens the no-funds popup instead, and
			// stamina stays at 3.
			AETopMenuGems.self.UpdateGems(5);
			TestGraph.Click(StaminaRefillPopupButton.bt_restore);
			EngineLoop.Step(0.5f);
			Assert.True(Shown(noFunds));
			Assert.Equal(3, StaminaManager.Instance.Stamina);
		}

		[Fact]
		public void J32_SettingsButtonsReachTheSettingsPopup() {
			// Preferences are loaded before the clicks and reloaded after the first one, so the
			// check reads what the toggle saved.
			PlayerInfo.sharedInstance.Load();
			Popup<SettingsPopUp>("settings");
			SettingsPopUpButton music = TestGraph.Part<SettingsPopUpButton>(null, b => b.action = SettingsPopUpButton.Action.ToogleMusic);
			SettingsPopUpButton unlock = TestGraph.Part<SettingsPopUpButton>(null, b => b.action = SettingsPopUpButton.Action.DEBUG_unlockAll);

			// The first click turns music off, both in the saved settings and in BackgroundMusic;
			// the second click turns it back on.
			TestGraph.Click(music);
			PlayerInfo.sharedInstance.Load();
			Assert.False(PlayerInfo.sharedInstance.settings.musicOn);
			Assert.False(BackgroundMusic.musicEnabled);
			TestGraph.Click(music);
			Assert.True(BackgroundMusic.musicEnabled);

			// The debug unlock-all action unlocks achievements such as the blacksmith.
			// FindByAction returns the button created with that action.
			TestGraph.Click(unlock);
			Assert.True(AchievementsManager.Instance.IsUnlocked(AchievementIndex.UnlockBlacksmith));
			Assert.Same(unlock, SettingsPopUpButton.FindByAction(SettingsPopUpButton.Action.DEBUG_unlockAll));
		}

		[Fact]
		public void J39_TweenMovesATransformAndADelayedCallRepeatsWhileItAsks() {
			Transform moved = new GameObject("moved").transform;
			TestGraph.Part<TestTweenAndTimeScale>(null, test => test.trans = moved);
			// A zero step lets the tween start before any time passes. After 2.5 s y is 2.5, and
			// after 6 s in total it rests at 4.
			EngineLoop.Step(0f);
			EngineLoop.Step(2.5f);
			Assert.Equal(2.5f, moved.localPosition.y, 3);
			EngineLoop.Step(2.5f);
			EngineLoop.Step(1f);
			Assert.Equal(4f, moved.localPosition.y, 3);

			int calls = 0;
			// The delayed callback returns true to be called again. ++calls < 3 is true on the
			// first two calls and false on the third, so calls stops at 3. Nothing runs before the
			// 1 s delay, all three calls are done by 3 s, and one more second adds none.
			TweenEngine.Instance.InvokeDelayed(() => ++calls < 3, 1f);
			EngineLoop.Step(0.5f);
			Assert.Equal(0, calls);
			for (int i = 0; i < 5; i++) EngineLoop.Step(0.5f);
			Assert.Equal(3, calls);
			EngineLoop.Step(1f);
			Assert.Equal(3, calls);
		}

		[Fact]
		public void J39_AnimTestPositionButtonMovesItsTarget() {
			Transform target = new GameObject("target").transform;
			TestGraph.Part<AnimTest>(null, test => test.transPosition = target);
			EngineLoop.Step(0.1f);
			Assert.Equal(Vector3.zero, target.localPosition);

			// The position button is pressed through the engine loop. After about 2.1 s the target
			// sits 3 units from the origin.
			EngineLoop.PressButton("position");
			EngineLoop.Step(0.1f);
			EngineLoop.Step(1f);
			EngineLoop.Step(1f);

			Assert.Equal(3f, Vector3.Distance(Vector3.zero, target.localPosition), 3);
		}
	}
}
