/*
 * Checks unit-info widgets and several test scenes by building their GameObject trees by hand,
 * calling their methods or simulating clicks and button presses. The engine loop is stepped so
 * that start-up, timers and destruction take effect. Sprites are registered with named sprite
 * managers so the widgets can look them up by name. Some widgets are also reachable through
 * statics such as FindByIndex or self, and the tests check these again after destroying the
 * widgets.
 */
using System;
using System.Collections.Generic;
using Saga.Common;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGraph;

namespace Game.Tests {
	/// <summary>
	/// The unit info popup and its rows, the battle's info button, the starter heroes intro and the
	/// button and scroll view test scenes, as GameObjects stepped by the engine loop.
	/// </summary>
	public class UnitInfoTests : EngineTest {
		[Fact]
		public void J33_UnitRowShowsPortraitAndSixSlotsAndPerkRowItsTexts() {
			// The knight sprite goes in the characters manager for the unit's skin, and fire goes
			// in skills for the perk icon.
			Sprite knight = new Sprite { name = "knight" }, fire = new Sprite { name = "fire" };
			SpriteManager.findManagerByNameOrAdd("characters").sprites.Add(knight);
			SpriteManager.findManagerByNameOrAdd("skills").sprites.Add(fire);
			AEUnitInfoListSlotUI[] slots = new AEUnitInfoListSlotUI[6];
			AEUnitInfoListUnitUI row = TestGraph.Part<AEUnitInfoListUnitUI>(null, r => {
				r.icon = TestGraph.Part<SpriteRenderer>(r.transform, s => s.sprite = fire);
				r.bt_prev = new GameObject("prev");
				r.bt_next = new GameObject("next");
				for (int i = 0; i < 6; i++) slots[i] = TestGraph.Part<AEUnitInfoListSlotUI>(r.transform);
				r.slotLeft0 = slots[0]; r.slotLeft1 = slots[1]; r.slotLeft2 = slots[2];
				r.slotRight0 = slots[3]; r.slotRight1 = slots[4]; r.slotRight2 = slots[5];
			});
			// Building the row clears the icon given in setup.
			Assert.Null(row.icon.sprite);
			UnitInfo unit = new UnitInfo { Slot = Slots.UNIT_2, Skin = "knight" };
			// One item is added per equipment slot value, so each row slot has an item to show.
			foreach (EquippmentSlot s in Enum.GetValues(typeof(EquippmentSlot))) unit.EquippedItems.Add(new EquippmentInfo { Slot = s });

			// The row is the first item at index 2, so prev is hidden and next is shown. Left
			// slots receive equipment slots 0, 2 and 4, right slots receive 1, 3 and 5. Each
			// slotIndex is index × 6 plus the slot's place, so index 2 gives 12 to 17.
			row.SetUnit(unit, AEUnitInfoListUnitUI.ItemIndex.First, 2);
			Assert.Same(knight, row.icon.sprite);
			Assert.Equal(Slots.UNIT_2, row.Slots);
			Assert.False(row.bt_prev.activeSelf);
			Assert.True(row.bt_next.activeSelf);
			int[] expected = { 0, 2, 4, 1, 3, 5 };
			for (int i = 0; i < 6; i++) {
				Assert.Equal((EquippmentSlot)expected[i], slots[i].item.Slot);
				Assert.Equal(12 + i, slots[i].slotIndex);
			}
			// The row can be found by its index. After Slot_5 is removed, Refresh empties
			// slots[2], the slot that had shown it.
			Assert.Same(row, AEUnitInfoListUnitUI.FindByIndex(2));
			unit.EquippedItems.RemoveAll(e => e.Slot == EquippmentSlot.Slot_5);
			row.Refresh();
			Assert.Null(slots[2].item);

			// A null unit keeps the previous one, and the Last position shows prev and hides next.
			// Destroying the row clears its index-3 lookup after a step.
			row.SetUnit(null, AEUnitInfoListUnitUI.ItemIndex.Last, 3);
			Assert.Same(unit, row.UnitInfo);
			Assert.True(row.bt_prev.activeSelf && !row.bt_next.activeSelf);
			UnityEngine.Object.Destroy(row.gameObject);
			EngineLoop.Step(0.1f);
			Assert.Null(AEUnitInfoListUnitUI.FindByIndex(3));

			AEUnitInfoPerksUI perk = TestGraph.Part<AEUnitInfoPerksUI>(null, p => {
				p.icon = TestGraph.Part<SpriteRenderer>(p.transform);
				p.lb_title = TestGraph.Part<TMPro.TextMeshPro>(p.transform);
				p.lb_desc = TestGraph.Part<TMPro.TextMeshPro>(p.transform);
			});
			// The perk looks its icon up by name in the skills manager and copies the name and
			// description into the labels. An unknown icon name leaves the icon empty.
			perk.SetItem(new SkillInfo { Icon = "fire", Name = "skill_fire", Description = "skill_fire_desc" });
			Assert.Same(fire, perk.icon.sprite);
			Assert.Equal("skill_fire", perk.lb_title.text);
			Assert.Equal("skill_fire_desc", perk.lb_desc.text);
			perk.SetItem(new SkillInfo { Icon = "ice", Name = "skill_ice", Description = "" });
			Assert.Null(perk.icon.sprite);
		}

		[Fact]
		public void J33_InfoButtonAsksTheBattleForUnitInfoAndThePopupOpens() {
			// The battle scene gets a BattleInfo for the button to ask. After start-up the info
			// button is hidden.
			BattleNodeTests.Scene().battle = new BattleInfo();
			AEUnitInfoPopUp popup = TestGraph.Part<AEUnitInfoPopUp>(null, p => p.gameObject.AddComponent<AEPopup>());
			ButtonInfo info = TestGraph.Part<ButtonInfo>(null);
			EngineLoop.Step(0.1f);
			Assert.False(info.gameObject.activeSelf);

			// Pushing the button shows the popup within half a second. Hide closes it, and
			// destroying it clears AEUnitInfoPopUp.self.
			info.OnPushed();
			Run(0.5f);
			Assert.True(Shown(popup));
			popup.Hide();
			Run(0.5f);
			Assert.False(Shown(popup));
			UnityEngine.Object.Destroy(popup.gameObject);
			EngineLoop.Step(0.1f);
			Assert.Null(AEUnitInfoPopUp.self);
		}

		[Fact]
		public void J34_IntroShowsTheFourHeroesOnePerTapThenFadesOut() {
			Sprite[] big = new Sprite[4], small = new Sprite[4];
			for (int i = 0; i < 4; i++) {
				big[i] = new Sprite { name = "big" + i };
				small[i] = new Sprite { name = "small" + i };
			}
			FirstCharsPresentation intro = TestGraph.Part<FirstCharsPresentation>(null, p => {
				p.charbg = TestGraph.Part<SpriteRenderer>(p.transform);
				p.bgdark = TestGraph.Part<tk2dBaseSprite>(p.transform);
				p.lb_desc = TestGraph.Part<TMPro.TextMeshPro>(p.transform);
				Transform bar = new GameObject("bar").transform;
				bar.parent = p.transform;
				p.icons = new SpriteRenderer[4];
				for (int i = 0; i < 4; i++) p.icons[i] = TestGraph.Part<SpriteRenderer>(bar);
				p.bigIcons = big;
				p.smallIcons = small;
			});
			// The intro starts hidden, with a fully transparent description.
			EngineLoop.Step(0.1f);
			Assert.False(intro.gameObject.activeSelf);
			Assert.Equal(0f, intro.lb_desc.color.a);

			TestGraph.Part<FirstCharsPresentationDebug>(null, debug => debug.present = intro);
			// The debug component opens the intro through its show button. After 0.6 s the
			// greeting is on screen, and a tap starts the heroes.
			EngineLoop.PressButton("show");
			EngineLoop.Step(0f);
			Run(0.6f);
			Assert.Equal("Meet your new heroes!", intro.lb_desc.text);
			TestGraph.Click(intro);
			Run(2.1f);
			// Each hero shows its big picture and fills its own small icon while the next icon
			// stays empty. One second later the same hero is still shown, so only a tap advances
			// to the next, 0.7 s later.
			for (int i = 0; i < 4; i++) {
				Assert.Same(big[i], intro.charbg.sprite);
				Assert.Same(small[i], intro.icons[i].sprite);
				if (i < 3) Assert.Null(intro.icons[i + 1].sprite);
				Run(1f);
				Assert.Same(big[i], intro.charbg.sprite);
				TestGraph.Click(intro);
				Run(0.7f);
			}
			// After the fourth hero the closing text is up. The intro stays open until a final tap
			// fades it out and hides it.
			Assert.StartsWith("Cu baietii", intro.lb_desc.text);
			Assert.True(intro.gameObject.activeSelf);

			TestGraph.Click(intro);
			Run(1f);
			Assert.False(intro.gameObject.activeSelf);
			Assert.Equal(0f, intro.charbg.color.a);
		}

		[Fact]
		public void J42_NavButtonsPushGoBackAndClearPopupsAndTestButtonsHighlightOne() {
			Dictionary<string, AEPopup> popups = new Dictionary<string, AEPopup>();
			// Popups base, 100 and 103 are opened in turn by CallPopUp, Layer1 and Layer11 and
			// stay shown together. Back hides only 103, and Close hides the other two.
			foreach (string id in new[] { "base", "100", "103" }) popups[id] = TestGraph.Part<AEPopup>(null, p => p.id = id);
			Func<NavButton.Action, NavButton> button = action => TestGraph.Part<NavButton>(null, b => b.action = action);
			NavButton open = button(NavButton.Action.CallPopUp), layer1 = button(NavButton.Action.Layer1);
			NavButton layer11 = button(NavButton.Action.Layer11), back = button(NavButton.Action.Back), close = button(NavButton.Action.Close);

			TestGraph.Click(open);
			TestGraph.Click(layer1);
			TestGraph.Click(layer11);
			Run(0.5f);
			Assert.True(Shown(popups["base"]) && Shown(popups["100"]) && Shown(popups["103"]));
			TestGraph.Click(back);
			Run(0.5f);
			Assert.False(Shown(popups["103"]));
			Assert.True(Shown(popups["100"]));
			TestGraph.Click(close);
			Run(0.5f);
			Assert.False(Shown(popups["base"]) || Shown(popups["100"]));

			TestAEButton a = TestGraph.Part<TestAEButton>(null), b = TestGraph.Part<TestAEButton>(null), off = TestGraph.Part<TestAEButton>(null);
			// An inactive button keeps its highlight. Clicking a and then b leaves b alone
			// highlighted among the two active buttons.
			off.Highlighted = true;
			off.Active = false;
			TestGraph.Click(a);
			TestGraph.Click(b);
			Assert.True(b.Highlighted && !a.Highlighted && off.Highlighted);
		}

		[Fact]
		public void J42_ScrollViewTestFillsRowsAndScrollsBackToTheFirst() {
			GameObject template = new GameObject("row");
			template.SetActive(false);
			TestGraph.Part<tk2dTextMesh>(template.transform);
			TestReusableScrollView test = TestGraph.Part<TestReusableScrollView>(null, t => {
				t.scrollView = TestGraph.Part<AEScrollViewHandler>(null, v => v.row = template);
				t.scrollViewH = TestGraph.Part<AEScrollViewHandler>(null, v => v.row = template);
			});
			// The test component starts with a count between 0 and 24. With the count fixed at 8,
			// the horizontal view builds five reused rows labelled by row number, while the
			// vertical view has no children.
			Assert.InRange(test.countH, 0, 24);
			test.countH = 8;
			EngineLoop.Step(0.1f);
			Transform view = test.scrollViewH.transform;
			Func<int, string> label = i => view.GetChild(i).GetChild(0).GetComponent<tk2dTextMesh>().text;
			Assert.Equal(5, view.childCount);
			Assert.Equal("4", label(4));
			Assert.Equal(0, test.scrollView.transform.childCount);

			// Scrolling to row 6 shows rows 3 to 7 in the five slots. With only two rows, a reload
			// labels rows 0 and 1 and deactivates the unused slots.
			test.scrollViewH.SetScrollPositionAtRowAnimated(6);
			Assert.Equal("3", label(0));
			Assert.Equal("7", label(4));
			test.countH = 2;
			test.scrollViewH.ReloadData();
			Assert.Equal("1", label(1));
			Assert.False(view.GetChild(2).gameObject.activeSelf);

			test.countH = 8;
			// With scrollToOrigin set, the next step scrolls back so row 0 is first again.
			test.scrollViewH.SetScrollPositionAtRowAnimated(3);
			test.scrollToOrigin = true;
			EngineLoop.Step(0.1f);
			Assert.Equal("0", label(0));

			// The reroll button replaces the out-of-range 99 with a count in the same 0 to 24
			// range.
			TestReusableScrollViewButton reroll = TestGraph.Part<TestReusableScrollViewButton>(null, r => r.main = test);
			test.countH = 99;
			TestGraph.Click(reroll);
			Assert.InRange(test.countH, 0, 24);
		}
	}
}
