/*
 * Tests the battle nodes that find a caster and a target, perform skills, check the wave and
 * conditions, and the requests that report a finished battle. Fight builds the test scene with a
 * Knight (a 20-point strike) and a Priest (a 20-point heal) against the given monsters. It hooks
 * OnActionPerformed so that every applied action appends "target flag power" to performed, which
 * most tests compare against. Turn and Cast wire the caster-target-perform chain or fixed inputs
 * into PerformSkill. Ended prepares a finished battle whose reports are then read back from the
 * server's data through Reports.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.saga.battle;
using flowgraph.nodes.saga.cloud;
using Saga.Common;
using Saga.Database.Entities;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGraph;
using SkillAction = Saga.Database.Entities.Action;

namespace Game.Tests {
	public class SkillNodeTests : EngineTest {
		/// <summary>
		/// One entry per applied action, for example "Wolf 0 -30" for a 30-point hit on the Wolf or
		/// "Knight Crit 30" for a critical heal.
		/// </summary>
		readonly List<string> performed = new List<string>();

		public SkillNodeTests() {
			// The report tests read lists from the server's data, so each test starts from a reset
			// server.
			GameServer.Server.Reset();
		}

		/// <summary>
		/// The skill's Type is taken from its main action; extra actions can be added to its
		/// actions list afterwards.
		/// </summary>
		static SkillInfo Skill(SkillAction main) {
			return new SkillInfo { Type = main.Type, mainAction = main };
		}

		/// <summary>A PvE battle: the Knight (a strike) and the Priest (a heal) against the monsters.</summary>
		BattleController Fight(params MonsterInfo[] monsters) {
			BattleController controller = BattleNodeTests.Scene();
			// The handler is added on each Fight call and writes into this instance's list, so
			// entries come only from the current test's battle.
			BattleHandler.Instance.OnActionPerformed += (caster, target, action, flag, power) => performed.Add(target.Title + " " + flag + " " + power);
			controller.battle = new BattleInfo {
				PlayerId = "p-1001", MainQuestId = "q1", SubQuestId = "s1", PlayerLevel = 1,
				PlayerUnits = new UnitInfoList { Unit<UnitInfo>("Knight", Slots.UNIT_1, Skill(Act(SkillTypes.DAMAGE, 20))), Unit<UnitInfo>("Priest", Slots.UNIT_2, Skill(Act(SkillTypes.HEAL, 20))) }
			};
			// Both initializations must succeed; [.. monsters] builds the collection
			// InitializeEnemies takes from the params array.
			Assert.True(controller.InitializePlayerUnits() && controller.InitializeEnemies([.. monsters]));
			return controller;
		}

		static MonsterInfo Monster(string name, Slots slot) {
			return Unit<MonsterInfo>(name, slot, Skill(Act(SkillTypes.DAMAGE, 5)));
		}

		/// <summary>
		/// Each input comes from its own Data node, so a null caster (an item) or a null target (an
		/// area skill) can be passed.
		/// </summary>
		internal static PerformSkill Cast(Flowgraph graph, object caster, object target, SkillInfo skill) {
			PerformSkill perform = graph.AddNode(new PerformSkill());
			graph.Link(graph.AddNode(new Data { value = caster }), "Value", perform, "caster");
			graph.Link(graph.AddNode(new Data { value = target }), "Value", perform, "target");
			graph.Link(graph.AddNode(new Data { value = skill }), "Value", perform, "skill");
			return perform;
		}

		/// <summary>A side's turn in the graph: its caster finds the target and casts its skill.</summary>
		static FindCaster Turn(Flowgraph graph, Relation side, bool anyIfNone) {
			// The same anyIfNone setting goes to both finders.
			FindCaster find = graph.AddNode(new FindCaster { casterRelation = side, anyIfNone = anyIfNone });
			FindTarget target = graph.AddNode(new FindTarget { anyIfNone = anyIfNone });
			PerformSkill perform = graph.AddNode(new PerformSkill());
			graph.Link(find, "OnFound", target, "Sync");
			graph.Link(find, "caster", target, "Unit");
			graph.Link(find, "skill", target, "skill");
			graph.Link(target, "OnFound", perform, "Sync");
			// Each of the target finder's outputs feeds the PerformSkill input of the same name.
			foreach (string value in new[] { "caster", "target", "skill" }) graph.Link(target, value, perform, value);
			return find;
		}

		[Fact]
		public void J22_TheKnightStrikesAndGuardsUntilTheWaveIsWon() {
			BattleController controller = Fight(Monster("Wolf", Slots.MON_1_MIDDLE));
			BattleSlotBase knight = Slot("Knight"), wolf = Slot("Wolf");
			// With anyIfNone false the caster comes from the selection, so the Knight is selected
			// here.
			controller.SelectedUnit = knight;
			knight.Entity.Level = 3;
			knight.Entity.Stats.setStatValue(SkillStats.Strike, 5);
			wolf.HP = 50;
			// A second action on the skill adds a one-turn damage-reduction buff. It shows up in
			// performed as "Knight 0 0.6" after each strike.
			knight.ActiveSkill.actions.Add(new SkillAction { Type = SkillTypes.BUFF, Stats = SkillStats.DmgRed, Value = 0.5f, Duration = 1 });
			Flowgraph graph = TestGraph.New();
			FindCaster find = graph.AddNode(new FindCaster { casterRelation = Relation.FRIENDLY, anyIfNone = false });
			FindTarget target = graph.AddNode(new FindTarget());
			PerformSkill perform = graph.AddNode(new PerformSkill());
			CheckWaveState wave = graph.AddNode(new CheckWaveState());
			DecreaseCooldown cooldown = graph.AddNode(new DecreaseCooldown { relation = Relation.FRIENDLY });
			graph.Link(find, "OnFound", target, "Sync");
			graph.Link(find, "caster", target, "Unit");
			graph.Link(find, "skill", target, "skill");
			graph.Link(target, "OnFound", perform, "Sync");
			foreach (string value in new[] { "caster", "target", "skill" }) graph.Link(target, value, perform, value);
			graph.Link(perform, "OnSkillPerformed", wave, "Sync");
			graph.Link(wave, "OnWaveRunning", cooldown, "Sync");
			// The cooldown's Sync restarts the caster search, so the graph loops turn after turn
			// until CheckWaveState reports the wave won instead of running.
			graph.Link(cooldown, "Sync", find, "Sync");
			Probe started = graph.Watch(perform, "OnPerformMainStarted");
			Probe running = graph.Watch(wave, "OnWaveRunning");
			Probe won = graph.Watch(wave, "OnWaveWon");

			find.Sync();
			// After 10 frames the first strike has taken the Wolf from 50 to 20, but the wave
			// check has not run yet.
			Steps(10);
			Assert.Equal(20, wolf.HP);
			Assert.Empty(running.seen);
			// The next 23 frames cover the wave check, the cooldown and a second 30-point strike,
			// which kills the Wolf and wins the wave.
			Steps(23);

			Assert.Equal(new[] { "Wolf 0 -30", "Knight 0 0.6", "Wolf 0 -30", "Knight 0 0.6" }, performed);
			Assert.Equal(0.6f, knight.getStat(SkillStats.DmgRed));
			Assert.Equal(2, started.seen.Count);
			Assert.Single(running.seen);
			Assert.Single(won.seen);
			Assert.False(wolf.Alive || wolf.Entity.IsAlive);
			Assert.Equal(1, knight.kills);
			Assert.Equal(1, knight.cooldown);
		}

		[Fact]
		public void J22_PressesWhileThePlayersInputIsOnChooseTheCasterAndTheTarget() {
			BattleController controller = Fight(Monster("Wolf", Slots.MON_1_MIDDLE), Monster("Bear", Slots.MON_1_UP));
			controller.gameObject.AddComponent<BattleEffectsController>();
			FindCaster turn = Turn(TestGraph.New(), Relation.FRIENDLY, false);
			// The frame before the clicks lets the new scene and graph start.
			EngineLoop.Step(0.1f);

			// A click on the Knight picks the caster and a click on the Bear picks the target.
			TestGraph.Click(Slot("Knight"));
			TestGraph.Click(Slot("Bear"));
			// While input layer 0 is off, the Priest and Wolf clicks are ignored, so the cast is
			// the Knight's 20-point strike on the Bear.
			InputLayers.setLayerActivity(0, false);
			TestGraph.Click(Slot("Priest"));
			TestGraph.Click(Slot("Wolf"));
			InputLayers.setLayerActivity(0, true);
			turn.Sync();
			Steps(10);

			Assert.Equal(new[] { "Bear 0 -20" }, performed);
		}

		[Fact]
		public void J22_OnTheShippedDataTheKnightStrikesTheWolfBitesAndThePriestHeals() {
			BattleNodeTests.Scene();
			Flowgraph graph = TestGraph.New();
			RequestSpecificBattle request = BattleRequestTests.Enter(graph);
			InitPvEBattle init = graph.AddNode(new InitPvEBattle());
			graph.Link(request, "OnSuccess", init, "Sync");
			graph.Link(request, "battleInfo", init, "battleInfo");
			graph.Link(init, "Sync", graph.AddNode(new InitMonsters()), "Sync");
			// Friendly, hostile, then friendly again; with anyIfNone true each side picks its own
			// caster and target.
			FindCaster[] turns = { Turn(graph, Relation.FRIENDLY, true), Turn(graph, Relation.HOSTILE, true), Turn(graph, Relation.FRIENDLY, true) };
			request.Sync();
			EngineLoop.Step(0.1f);
			EngineLoop.Step(0.1f);
			BattleSlotBase knight = Slot("Knight"), wolf = Slot("Wolf");
			List<int> health = new List<int>();

			foreach (FindCaster turn in turns) {
				turn.Sync();
				Steps(15);
				health.AddRange(new[] { knight.HP, wolf.HP });
			}

			// Pairs of Knight and Wolf HP after each turn. The strike leaves the Wolf at 20, the
			// bite takes the Knight from 120 to 112, and the heal restores 120.
			Assert.Equal(new[] { 120, 20, 112, 20, 120, 20 }, health);
		}

		[Fact]
		public void J22_AnItemWorksWithoutACasterAndShowsItsOwnLabels() {
			BattleController controller = Fight(Monster("Wolf", Slots.MON_1_MIDDLE));
			// The item selected on the controller supplies the labels, because this cast has no
			// caster.
			controller.SelectedItem = new InventoryItemInfo { Id = "elixir", name = "Elixir", description = "elixir-text", icon = "elixir-icon" };
			SkillAction rage = new SkillAction { Type = SkillTypes.BUFF, Stats = SkillStats.Strike, Value = 4, Kind = ActionType.Persistent, trail = "glow" };
			SkillAction haste = new SkillAction { Type = SkillTypes.BUFF, Stats = SkillStats.EvCh, Value = 0.1f, Kind = ActionType.Persistent };
			// The main action is a lasting Strike +4 buff that shows a "glow" trail, followed by
			// an area heal of 30 and a lasting evasion buff.
			SkillInfo elixir = new SkillInfo { mainAction = rage, actions = { Act(SkillTypes.HEAL, 30, true), haste } };
			BattleSlotBase knight = Slot("Knight"), priest = Slot("Priest");
			knight.HP = 50;
			priest.HP = 90;
			Flowgraph graph = TestGraph.New();
			PerformSkill perform = Cast(graph, null, knight, elixir);
			Probe done = graph.Watch(perform, "OnSkillPerformed");

			perform.Sync();
			// Right after Sync the lasting buff is already applied with the item's name,
			// description and icon.
			PersistentAction kept = Assert.IsType<PersistentAction>(knight.effects.Single().action);
			Assert.Equal(new object[] { "Elixir", "elixir-text", "elixir-icon", 4f }, new object[] { kept.PersistentTitleId, kept.PersistentDescriptionId, kept.PersistentIcon, knight.getStat(SkillStats.Strike) });
			Assert.True(GameObject.Find("glow"));
			Steps(3);
			// The heal has not landed after 3 frames.
			Assert.Equal(50, knight.HP);
			Steps(8);

			// The area heal takes the Knight from 50 to 80 and the Priest from 90 to 100, not 120:
			// healing stops at full health.
			Assert.Equal(new[] { 80, 100 }, new[] { knight.HP, priest.HP });
			Assert.Equal("Elixir", ((PersistentAction)knight.effects[1].action).PersistentTitleId);
			Assert.Single(done.seen);
			Assert.False(perform.isRunning);
		}

		[Fact]
		public void J22_RollsAndStatsDecideCritsHealsEvadesResistsBlocksAndReflects() {
			Fight(Monster("Wolf", Slots.MON_1_MIDDLE), Monster("Bear", Slots.MON_1_UP), Monster("Boar", Slots.MON_1_DOWN));
			BattleSlotBase knight = Slot("Knight"), priest = Slot("Priest");
			// Each stat is set to an extreme (1, or 0.5 for the Bear), so every roll has a fixed
			// outcome.
			priest.Entity.Stats.setStatValue(SkillStats.CritCh, 1);
			knight.HP = 40;
			Slot("Wolf").Entity.Stats.setStatValue(SkillStats.EvCh, 1);
			Slot("Bear").Entity.Stats.setStatValue(SkillStats.DmgRed, 0.5f);
			Slot("Bear").Entity.Stats.setStatValue(SkillStats.Reflect, 0.5f);
			Slot("Boar").Entity.Stats.setStatValue(SkillStats.ResSt, 1);
			// Making the strike an area action lets one cast hit all three monsters, each with its
			// own defence.
			knight.ActiveSkill.mainAction.Area = true;
			Flowgraph graph = TestGraph.New();
			PerformSkill heal = Cast(graph, priest, knight, priest.ActiveSkill);
			PerformSkill strike = Cast(graph, knight, null, knight.ActiveSkill);

			heal.Sync();
			Steps(10);
			strike.Sync();
			Steps(10);

			// The heal crits for 30 (Knight 40 to 70). The Wolf evades, the Bear's 0.5 reduction
			// halves 20 to 10, and it reflects half of that (5) to the Knight. The Boar resists.
			Assert.Equal(new[] { "Knight Crit 30", "Wolf Evaded 0", "Bear Blocked -10", "Knight Reflected -5", "Boar Resisted 0" }, performed);
			// Knight 40 + 30 - 5 = 65; the Bear has 100 - 10 = 90.
			Assert.Equal(new[] { 65, 100, 90, 100 }, new[] { "Knight", "Wolf", "Bear", "Boar" }.Select(n => Slot(n).HP));
		}

		[Fact]
		public void J22_CheckConditionsRunsAHealthPerkOnce() {
			Fight(Monster("Wolf", Slots.MON_1_MIDDLE));
			BattleSlotBase knight = Slot("Knight");
			SkillAction stand = Act(SkillTypes.HEAL, 25);
			stand.Rate = Rates.Passive;
			// A passive 25-point heal that applies when health drops below 0.3 of full.
			stand.Condition = ActionConditionTrigger.HEALTH;
			stand.ConditionValue = 0.3f;
			knight.Entity.Skills.Add(Skill(stand));
			Flowgraph graph = TestGraph.New();
			CheckConditions check = graph.AddNode(new CheckConditions { conditionsToCheck = new[] { ActionConditionTrigger.ENEMIES, ActionConditionTrigger.HEALTH } });
			Probe done = graph.Watch(check, "Sync");

			// At 40 of 100 the condition is not met, so the first check does nothing.
			knight.HP = 40;
			check.Sync();
			Steps(8);
			knight.HP = 20;
			check.Sync();
			Steps(1);
			// At 20 the perk applies, but not within the same frame as the check.
			Assert.Empty(performed);
			Steps(7);
			knight.HP = 10;
			check.Sync();
			Steps(8);

			Assert.Equal(new[] { "Knight Conditional 25" }, performed);
			// The heal came from the check at 20, and the check at 10 does not run the perk again,
			// so the HP stays at 10.
			Assert.Equal(10, knight.HP);
			// CheckConditions fires its Sync output on every check, whether or not a perk ran.
			Assert.Equal(3, done.seen.Count);
		}

		/// <summary>The Knight, 2 kills, at 70 with a lasting and a passing buff; the Priest dead.</summary>
		BattleController Ended() {
			BattleController controller = Fight(Monster("Wolf", Slots.MON_1_MIDDLE));
			BattleInfo battle = controller.battle;
			battle.Floor = 2;
			battle.Experience = 50;
			battle.GemsBought = 2;
			battle.GemsGained = 3;
			battle.ItemsGained.Add(new InventoryItemInfo { Id = "sword" });
			battle.ItemsUsed.Add(new InventoryItemInfo { Id = "elixir" });
			BattleSlotBase knight = Slot("Knight"), priest = Slot("Priest");
			knight.HP = 70;
			knight.kills = 2;
			// The first effect is a lasting (persistent) buff and the second a passing one; the
			// reports keep one or both depending on how the battle ends.
			knight.effects.Add(new Effect(new PersistentAction { Type = SkillTypes.BUFF, Stats = SkillStats.Strike, Value = 4, Kind = ActionType.Persistent }, knight, 4));
			knight.effects.Add(new Effect(new SkillAction { Type = SkillTypes.BUFF, Stats = SkillStats.EvCh, Value = 0.1f }, knight, 0.1f));
			priest.HP = 0;
			priest.Alive = false;
			// The reports and the completed map are filed under this player id.
			PlayerInfo.sharedInstance.playerId = "p-1001";
			return controller;
		}

		static JsonNode Reports(string list) {
			return GameServer.Server.Data["reports"][list];
		}

		[Fact]
		public void J19_AWonBattleIsReportedWithTheHeroesAndItemsAndTheQuestCompleted() {
			BattleController controller = Ended();
			Flowgraph graph = TestGraph.New();
			RequestBattleWon won = graph.AddNode(new RequestBattleWon { completeQuest = true });
			RequestBattleWonWithData withData = graph.AddNode(new RequestBattleWonWithData());
			Probe finished = graph.Watch(won, "OnFinished");
			Probe result = graph.Watch(withData, "OnFinished", withData, "Result");

			won.Sync();
			EngineLoop.Step(0.1f);
			JsonNode report = Reports("battles")[0];
			JsonNode knight = report["units"][0], priest = report["units"][1];
			Assert.Equal("q1", (string)Reports("completed")[0]);
			Assert.Equal("q1", (string)GameServer.Server.Data["map"]["completed"]["p-1001"].AsArray().Last());
			Assert.Equal("q1", (string)Reports("claimed")[0]);
			// Knight: health 70, 2 kills, the battle's 50 experience, alive, and only the lasting
			// action reported.
			Assert.Equal(new object[] { 70f, 2, 50, true, 1 }, new object[] { (float)knight["stats"]["Health"], (int)knight["kills"], (int)knight["experience"], (bool)knight["alive"], knight["actions"].AsArray().Count });
			// The dead Priest is reported with 0 health and no experience.
			Assert.Equal(new object[] { 0f, 0, false }, new object[] { (float)priest["stats"]["Health"], (int)priest["experience"], (bool)priest["alive"] });
			// gems is 5, from 2 bought plus 3 gained.
			Assert.Equal(new object[] { 5, 2, "sword", "elixir" }, new object[] { (int)report["gems"], (int)report["floor"], (string)report["ItemsGained"][0], (string)report["ItemsUsed"][0]["Id"] });
			Assert.Equal(50, controller.battle.LastNotifyBattleResult.experience);
			Assert.Single(finished.seen);

			withData.Sync();
			EngineLoop.Step(0.1f);
			NotifyBattleResult totals = Assert.IsType<NotifyBattleResult>(Assert.Single(result.seen));
			Assert.Equal(new[] { 100, 8 }, new[] { totals.experience, totals.gems });
			// This second report comes from RequestBattleWonWithData and gives the dead Priest 50
			// experience.
			Assert.Equal(50, (int)Reports("battles")[1]["units"][1]["experience"]);
		}

		[Fact]
		public void J19_LostOrLeftQuestsCompleteOnlyWhenTheBossWasKilled() {
			BattleController controller = Ended();
			Flowgraph graph = TestGraph.New();
			RequestBattleLost lost = graph.AddNode(new RequestBattleLost());
			RequestLeaveQuest leave = graph.AddNode(new RequestLeaveQuest());
			Probe left = graph.Watch(leave, "OnFinished");
			Probe lostDone = graph.Watch(lost, "OnFinished");

			// The lost battle completes the quest only because the boss is marked killed.
			controller.battle.bossKilled = true;
			lost.Sync();
			EngineLoop.Step(0.1f);
			Assert.Equal("q1", (string)Reports("completed")[0]);
			// The boss is cleared before leaving, so leaving adds no second completion.
			controller.battle.bossKilled = false;
			leave.Sync();
			EngineLoop.Step(0.1f);

			Assert.Equal("q1", (string)Reports("left")[0]);
			Assert.Single(Reports("completed").AsArray());
			// The lost battle reports 0 experience and the leave reports the battle's 50.
			Assert.Equal(new[] { 0, 50 }, new[] { (int)Reports("battles")[0]["experience"], (int)Reports("battles")[1]["experience"] });
			// The lost report keeps both of the Knight's effects, where the won report kept one.
			Assert.Equal(2, Reports("battles")[0]["units"][0]["actions"].AsArray().Count);
			Assert.True(SoundManager.sharedManager.music.paused);
			Assert.Single(left.seen);
			Assert.Single(lostDone.seen);
		}

		[Fact]
		public void J19_ReviveBringsTheHeroesBackWithTheirPerksThenFinishes() {
			BattleController controller = BattleNodeTests.Scene();
			// A passive area buff on the Priest, which the revived Knight must pick up again.
			SkillAction aura = new SkillAction { Type = SkillTypes.BUFF, Stats = SkillStats.DmgRed, Value = 0.25f, Area = true, Rate = Rates.Passive };
			UnitInfo knight = Unit<UnitInfo>("Knight", Slots.UNIT_1, Skill(Act(SkillTypes.DAMAGE, 20)));
			// The Knight starts dead at 0 health, so revive has a unit to bring back.
			knight.Stats.setStatValue(SkillStats.Health, 0);
			knight.IsAlive = false;
			controller.battle = new BattleInfo { PlayerUnits = new UnitInfoList { knight, Unit<UnitInfo>("Priest", Slots.UNIT_2, Skill(aura)) } };
			controller.InitializePlayerUnits();
			BattleSlotBase slot = Slot("Knight");
			Assert.False(slot.Alive);
			Flowgraph graph = TestGraph.New();
			RequestBattleRevive revive = graph.AddNode(new RequestBattleRevive());
			Probe finished = graph.Watch(revive, "OnFinished");

			revive.Sync();
			Assert.True(slot.Alive && knight.IsAlive);
			// Revive restores every slot to 100, the dead Knight included.
			Assert.Equal(new[] { 100, 100 }, controller.AllSlots.Select(s => s.HP));
			Assert.Equal(0.25f, slot.getStat(SkillStats.DmgRed));
			Assert.True(GameObject.Find("item-resurrect"));
			// OnFinished fires only after between 9 and 11 frames.
			Steps(8);
			Assert.Empty(finished.seen);
			Steps(3);
			Assert.Single(finished.seen);

			// Within 8 frames a second revive adds no OnFinished.
			revive.Sync();
			Steps(8);
			Assert.Single(finished.seen);
		}
	}
}
