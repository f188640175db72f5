/*
 * Unit tests for the battle flowgraph nodes, run against a battle scene built entirely from
 * GameObjects. Scene creates a BattleController with its BattleScene, panel and anchor arrays.
 * Fight then loads a PvE BattleInfo from Info and places two heroes and three monsters. Each test
 * wires nodes into a fresh graph with Link and records fired outputs and their values with Watch
 * probes. It calls Sync on an entry node and advances time with EngineLoop.Step for nodes that
 * finish on a later frame. Assertions read controller slots, the panel, input layers and events on
 * BattleHandler.Instance.
 */
using System.Collections.Generic;
using System.Linq;
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.data.battle;
using flowgraph.nodes.saga.ai;
using flowgraph.nodes.saga.battle;
using flowgraph.nodes.saga.battle.events;
using flowgraph.nodes.saga.battle.panel;
using flowgraph.nodes.saga.cloud;
using Saga.Common;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGraph;

namespace Game.Tests {
	public class BattleNodeTests : EngineTest {
		/// <summary>
		/// Builds a player unit with 100 HP and one skill of the given type; the collection
		/// initializer adds to the Skills list that UnitInfo already holds rather than assigning a
		/// new one.
		/// </summary>
		static UnitInfo Hero(string name, Slots slot, SkillTypes skill) {
			return new UnitInfo { Name = name, Slot = slot, HP = 100, Skills = { new SkillInfo { Type = skill } } };
		}

		/// <summary>
		/// Monsters default to a damage skill, so in Info only the Bear heals, which the healer
		/// refine test relies on.
		/// </summary>
		static MonsterInfo Monster(string name, Slots slot, SkillTypes skill = SkillTypes.DAMAGE) {
			return new MonsterInfo { Name = name, Slot = slot, HP = 100, Skills = { new SkillInfo { Type = skill } } };
		}

		/// <summary>
		/// Shared battle data where only the mode varies: a damage Knight in UNIT_1, a healing
		/// Priest in UNIT_2, and one wave of Wolf, Bear and Boar in the up, middle and down slots
		/// of column 1; tests mutate the returned object for their own case.
		/// </summary>
		static BattleInfo Info(BattleMode mode) {
			return new BattleInfo {
				mode = mode, PlayerId = "p1", PlayerName = "Ann", EnemyId = "e1", EnemyName = "Orcs", EnemyLevel = 4,
				MainQuestId = "q1", SubQuestId = "s1", weavesCount = 3, PlayerItems = new InventoryItemInfoList(),
				PlayerUnits = new UnitInfoList { Hero("Knight", Slots.UNIT_1, SkillTypes.DAMAGE), Hero("Priest", Slots.UNIT_2, SkillTypes.HEAL) },
				WaveInfo = new WaveInfo { Monsters = new MonsterInfoList { Monster("Wolf", Slots.MON_1_UP), Monster("Bear", Slots.MON_1_MIDDLE, SkillTypes.HEAL), Monster("Boar", Slots.MON_1_DOWN) } }
			};
		}

		/// <summary>
		/// All anchors of one side share x; y goes 0, 2, -2, -4 for i = 0..3 (for i = 3, -2 * (3 -
		/// 1) = -4), which is why Priest in the second friendly anchor is expected at (-10, 2, 0).
		/// </summary>
		static GameObject[] Anchors(string name, float x, int count) {
			return Enumerable.Range(0, count).Select(i => {
				GameObject anchor = new GameObject(name + i);
				anchor.transform.position = new Vector3(x, i == 0 ? 0f : i == 1 ? 2f : -2f * (i - 1), 0f);
				return anchor;
			}).ToArray();
		}

		/// <summary>A battle scene: the controller with its scene, panel and anchors.</summary>
		internal static BattleController Scene() {
			GameObject scene = new GameObject("Battle");
			// The controller and BattleScene live on the same object; the panel gets its own
			// object.
			BattleController controller = scene.AddComponent<BattleController>();
			scene.AddComponent<BattleScene>();
			controller.battlePanel = new GameObject("Panel").AddComponent<BattlePanel>();
			// Three monster anchors and four each for friendly and hostile units; monster anchor 0
			// at y 0 is the one the placement test expects for the middle slot.
			controller.hostileMonstersSlots = Anchors("Monster", 10f, 3);
			controller.friendlyUnitsSlots = Anchors("Hero", -10f, 4);
			controller.hostileUnitsSlots = Anchors("Enemy", 10f, 4);
			return controller;
		}

		/// <summary>A PvE battle under way: the squad and the first wave in their slots.</summary>
		static BattleController Fight() {
			BattleController controller = Scene();
			controller.battle = Info(BattleMode.PVE);
			// The && skips enemy setup when the squad fails, and the assert fails in either case,
			// so every test using Fight starts from a fully placed battle.
			Assert.True(controller.InitializePlayerUnits() && controller.InitializeEnemies(controller.battle.WaveInfo.Monsters));
			return controller;
		}

		/// <summary>
		/// End-to-end PvE entry from the server: RequestSpecificBattle feeds GetBattleMode, whose
		/// OnPVE starts both GetBattleInfo and the chain InitPvEBattle, InitMonsters,
		/// PlayPackMusic.
		/// </summary>
		[Fact]
		public void J20_AServerBattleIsValidAndPvESetupPlacesTheSquadAndTheWaveThenPlaysThePackMusic() {
			TestGraph.InNewDataFolder(folder => {
				GameServer.Server.Reset();
				BattleController controller = Scene();
				Flowgraph graph = TestGraph.New();
				RequestSpecificBattle request = BattleRequestTests.Enter(graph);
				GetBattleMode mode = graph.AddNode(new GetBattleMode());
				GetBattleInfo names = graph.AddNode(new GetBattleInfo());
				InitPvEBattle init = graph.AddNode(new InitPvEBattle());
				InitMonsters monsters = graph.AddNode(new InitMonsters());
				PlayPackMusic music = graph.AddNode(new PlayPackMusic());
				PlayerName player = graph.AddNode(new PlayerName());
				graph.Link(request, "OnSuccess", mode, "Sync");
				graph.Link(request, "battleInfo", mode, "battleInfo");
				graph.Link(mode, "battleInfo", init, "battleInfo");
				graph.Link(mode, "battleInfo", names, "battleInfo");
				graph.Link(mode, "OnPVE", names, "Sync");
				graph.Link(mode, "OnPVE", init, "Sync");
				graph.Link(init, "Sync", monsters, "Sync");
				graph.Link(monsters, "Sync", music, "Sync");
				Probe enemy = graph.Watch(names, "OnValid", names, "enemyName");
				Probe ready = graph.Watch(music, "Sync", player, "Value");
				// Cleared so the last assert shows PlayPackMusic set the track during this test.
				BackgroundMusic.track = null;

				request.Sync();
				EngineLoop.Step(0.1f);
				// One step is not enough for the chain to reach the music node; the second step
				// completes it.
				Assert.Empty(ready.seen);
				EngineLoop.Step(0.1f);

				// These values come from the seeded server data, not from Info: the enemy name,
				// quest q-1 and two monsters in the first wave.
				Assert.Equal(new object[] { "Wolf den" }, enemy.seen);
				Assert.Equal(new object[] { "ann" }, ready.seen);
				Assert.Equal("q-1", init.getValue("questId"));
				Assert.Equal(2, controller.AllSlots.WithRelation(Relation.FRIENDLY).WithFraction(Fractions.Ally).Count);
				Assert.Equal(2, controller.AllSlots.WithRelation(Relation.HOSTILE).WithFraction(Fractions.MONSTERS).Count);
				Assert.Equal(new Vector3(-10f, 2f, 0f), Slot("Priest").transform.position);
				Assert.Equal("battle", BackgroundMusic.track);
			});
		}

		/// <summary>
		/// Error paths: GetBattleMode fires OnError both without input and for mode NONE;
		/// InitPvEBattle fires OnError for an empty squad and for a hero in a monster slot;
		/// InitMonsters with a monster in a unit slot logs an error and stops.
		/// </summary>
		[Fact]
		public void J20_BadBattlesEndInOnErrorOrStopTheFlow() {
			BattleController controller = Scene();
			UILoadPanel loader = new GameObject("loader").AddComponent<UILoadPanel>();
			Flowgraph graph = TestGraph.New();
			Data given = graph.AddNode(new Data());
			GetBattleMode mode = graph.AddNode(new GetBattleMode());
			InitPvEBattle init = graph.AddNode(new InitPvEBattle());
			InitMonsters monsters = graph.AddNode(new InitMonsters());
			graph.Link(given, "Value", mode, "battleInfo");
			graph.Link(given, "Value", init, "battleInfo");
			graph.Link(given, "Value", monsters, "Monsters");
			Probe modeError = graph.Watch(mode, "OnError");
			Probe initError = graph.Watch(init, "OnError");
			Probe placed = graph.Watch(monsters, "Sync");

			// This first Sync runs before given has any value.
			mode.Sync();
			given.value = Info(BattleMode.NONE);
			mode.Sync();
			Assert.Equal(2, modeError.seen.Count);

			BattleInfo noUnits = Info(BattleMode.PVE);
			noUnits.PlayerUnits.Clear();
			given.value = noUnits;
			init.Sync();
			Assert.False(loader.gameObject.activeSelf);
			BattleInfo misplaced = Info(BattleMode.PVE);
			misplaced.PlayerUnits[0].Slot = Slots.MON_1_UP;
			given.value = misplaced;
			init.Sync();
			EngineLoop.Step(0.1f);
			Assert.Equal(2, initError.seen.Count);
			// No slot is left from the failed setups, not even the correctly slotted Priest.
			Assert.Empty(controller.AllSlots);

			given.value = new MonsterInfoList { Monster("Wolf", Slots.UNIT_1) };
			string[] log = TestGraph.Output(monsters.Sync);
			Assert.Empty(placed.seen);
			// Failure stops the flow here: Sync does not fire, so nothing downstream would run.
			Assert.Contains("Error: Error initializing wave monsters!", log);
		}

		/// <summary>
		/// Runs once with each player first in pvpData. Turn is preset to the opposite of the
		/// expected result, so the assert shows InitPvPBattle set it: FRIENDLY when p1, the
		/// battle's PlayerId, is first, HOSTILE otherwise.
		/// </summary>
		[Fact]
		public void J20_PvPHostMovesFirst() {
			foreach (string host in new[] { "p1", "p2" }) {
				BattleController controller = Scene();
				BattleInfo info = Info(BattleMode.PVP);
				info.EnemyUnits = new UnitInfoList { Hero("Rogue", Slots.UNIT_1, SkillTypes.DAMAGE) };
				info.pvpData = new List<PvPPlayerData> { new PvPPlayerData { playerId = host }, new PvPPlayerData { playerId = host == "p1" ? "p2" : "p1" } };
				Flowgraph graph = TestGraph.New();
				Data given = graph.AddNode(new Data { value = info });
				InitPvPBattle init = graph.AddNode(new InitPvPBattle());
				graph.Link(given, "Value", init, "battleInfo");
				Probe ready = graph.Watch(init, "Sync");
				controller.Turn = host == "p1" ? Relation.HOSTILE : Relation.FRIENDLY;

				init.Sync();
				EngineLoop.Step(0.1f);

				Assert.Single(ready.seen);
				Assert.Equal(host == "p1" ? Relation.FRIENDLY : Relation.HOSTILE, controller.Turn);
				// The enemy player's hero is placed on the hostile side but under the Ally
				// fraction, not MONSTERS.
				Assert.Equal("Rogue", controller.AllSlots.WithRelation(Relation.HOSTILE).WithFraction(Fractions.Ally).Single().Title);
			}
		}

		/// <summary>
		/// Assert.Same proves InitPvABattle outputs the very EnemyUnits list from the battle info,
		/// not a copy.
		/// </summary>
		[Fact]
		public void J20_PvASetupOutputsTheEnemysHeroes() {
			Scene();
			BattleInfo info = Info(BattleMode.PVA);
			info.EnemyUnits = new UnitInfoList { Hero("Rogue", Slots.UNIT_1, SkillTypes.DAMAGE) };
			Flowgraph graph = TestGraph.New();
			InitPvABattle init = graph.AddNode(new InitPvABattle());
			graph.Link(graph.AddNode(new Data { value = info }), "Value", init, "battleInfo");
			Probe ready = graph.Watch(init, "Sync", init, "enemyUnits");

			init.Sync();
			EngineLoop.Step(0.1f);

			Assert.Same(info.EnemyUnits, Assert.Single(ready.seen));
		}

		/// <summary>
		/// With the Bear dead in the middle, the Wolf moves from MON_1_UP to MON_1_MIDDLE and is
		/// reparented to anchor 0 at (10, 0, 0). The dead Bear stays under anchor 1, and the Boar
		/// becomes MON_3_DOWN at anchor 2's (10, -2, 0).
		/// </summary>
		[Fact]
		public void J20_PlaceMonstersFillsTheEmptyMiddleSlot() {
			BattleController controller = Fight();
			BattleSlotMonster wolf = (BattleSlotMonster)Slot("Wolf"), bear = (BattleSlotMonster)Slot("Bear"), boar = (BattleSlotMonster)Slot("Boar");
			bear.Alive = false;
			Flowgraph graph = TestGraph.New();
			PlaceMonsters place = graph.AddNode(new PlaceMonsters());
			Probe placed = graph.Watch(place, "OnMonstersPlaced");

			place.Sync();
			// OnMonstersPlaced has not fired after 0.25 s; by 1 s in total it has fired once.
			EngineLoop.Step(0.25f);
			Assert.Empty(placed.seen);
			for (int i = 0; i < 3; i++) EngineLoop.Step(0.25f);

			Assert.Single(placed.seen);
			Assert.Equal(Slots.MON_1_MIDDLE, wolf.Slot);
			Assert.Equal(new Vector3(10f, 0f, 0f), wolf.transform.position);
			Assert.Same(controller.hostileMonstersSlots[0].transform, wolf.transform.parent);
			Assert.Same(controller.hostileMonstersSlots[1].transform, bear.transform.parent);
			Assert.Equal(Slots.MON_3_DOWN, boar.Slot);
			Assert.Equal(new Vector3(10f, -2f, 0f), boar.transform.position);
			Assert.Equal(1, wolf.sortingOrder);
		}

		/// <summary>
		/// ChangeTurn to FRIENDLY fires OnFriendly once. The first AdvanceTurn flips to HOSTILE:
		/// the turn-started event carries HOSTILE, input layer 0 turns off and the panel shows the
		/// hostile turn. The second flips back, re-enabling input.
		/// </summary>
		[Fact]
		public void J21_TurnsAlternateWithTheirEventsPanelAndInput() {
			BattleController controller = Fight();
			List<Relation> started = new List<Relation>();
			BattleHandler.Instance.OnTurnStarted += started.Add;
			Flowgraph graph = TestGraph.New();
			ChangeTurn change = graph.AddNode(new ChangeTurn { relation = Relation.FRIENDLY });
			AdvanceTurn advance = graph.AddNode(new AdvanceTurn());
			SendTurnStarted send = graph.AddNode(new SendTurnStarted());
			EnablePlayerInput enable = graph.AddNode(new EnablePlayerInput());
			DisablePlayerInput disable = graph.AddNode(new DisablePlayerInput());
			SetMode friendly = graph.AddNode(new SetMode { relation = Relation.FRIENDLY });
			SetMode hostile = graph.AddNode(new SetMode { relation = Relation.HOSTILE });
			GetTurn turn = graph.AddNode(new GetTurn());
			graph.Link(advance, "Sync", send, "Sync");
			graph.Link(advance, "OnFriendly", enable, "Sync");
			graph.Link(advance, "OnFriendly", friendly, "Sync");
			graph.Link(advance, "OnHostile", disable, "Sync");
			graph.Link(advance, "OnHostile", hostile, "Sync");
			Probe changed = graph.Watch(change, "OnFriendly");
			Probe friendlyTurn = graph.Watch(turn, "OnFriendly");

			change.Sync();
			advance.Sync();
			Assert.False(InputLayers.isLayerActive(0));
			Assert.Equal(Relation.HOSTILE, controller.battlePanel.turn);
			advance.Sync();
			turn.Sync();

			Assert.Single(changed.seen);
			Assert.Equal(new[] { Relation.HOSTILE, Relation.FRIENDLY }, started);
			Assert.True(InputLayers.isLayerActive(0));
			Assert.Equal(Relation.FRIENDLY, controller.battlePanel.turn);
			Assert.Single(friendlyTurn.seen);
		}

		/// <summary>
		/// Only living friendly slots tick, one frame later: the knight goes 2 to 1, while the dead
		/// Priest and the hostile Wolf stay at 2.
		/// </summary>
		[Fact]
		public void J21_DecreaseCooldownTicksTheLivingOfOneSideOnTheNextFrame() {
			Fight();
			BattleSlotBase knight = Slot("Knight"), priest = Slot("Priest"), wolf = Slot("Wolf");
			knight.cooldown = priest.cooldown = wolf.cooldown = 2;
			knight.charge = 1f;
			priest.Alive = false;
			Flowgraph graph = TestGraph.New();
			DecreaseCooldown decrease = graph.AddNode(new DecreaseCooldown { relation = Relation.FRIENDLY });
			Probe done = graph.Watch(decrease, "Sync");

			decrease.Sync();
			// Still 2 right after Sync, showing the decrease waits for the next frame.
			Assert.Equal(2, knight.cooldown);
			EngineLoop.Step(0.1f);

			Assert.Single(done.seen);
			Assert.Equal(new[] { 1, 2, 2 }, new[] { knight.cooldown, priest.cooldown, wolf.cooldown });
			Assert.True(knight.CanApplyCharge);
		}

		/// <summary>
		/// Toggling auto-fight lets FindCaster pick a friendly caster, and FindTarget then picks
		/// the Wolf. After DisableAutoFight the same FindCaster fires OnNotFound instead, and no
		/// second target is found.
		/// </summary>
		[Fact]
		public void J21_ToggledAutoFightPicksTheCasterAndTargetForThePlayerUntilDisableAutoFight() {
			Fight();
			Flowgraph graph = TestGraph.New();
			ToggleAutoFight toggle = graph.AddNode(new ToggleAutoFight());
			DisableAutoFight off = graph.AddNode(new DisableAutoFight());
			FindCaster find = graph.AddNode(new FindCaster { casterRelation = Relation.FRIENDLY, anyIfNone = false });
			FindTarget target = graph.AddNode(new FindTarget { anyIfNone = false });
			graph.Link(toggle, "Sync", find, "Sync");
			graph.Link(off, "Sync", find, "Sync");
			graph.Link(find, "OnFound", target, "Sync");
			graph.Link(find, "caster", target, "Unit");
			Probe found = graph.Watch(target, "OnFound", target, "target");
			Probe waiting = graph.Watch(find, "OnNotFound");

			toggle.Sync();
			Steps(2);
			off.Sync();
			Steps(2);

			Assert.Equal(new object[] { Slot("Wolf") }, found.seen);
			Assert.Single(waiting.seen);
		}

		/// <summary>
		/// Each loop sends a hostile wave-ended and then advances. With weavesCount 3, the first
		/// two advances reach wave indexes 1 and 2, raise wave-started and place a new troll. The
		/// third fires OnCompleted with currentWave left at 2.
		/// </summary>
		[Fact]
		public void J21_AdvanceWaveBringsTheNextWavesThenCompletes() {
			BattleController controller = Fight();
			List<Relation> ended = new List<Relation>(), started = new List<Relation>();
			BattleHandler.Instance.OnWaveEnded += ended.Add;
			BattleHandler.Instance.OnWaveStarted += started.Add;
			Flowgraph graph = TestGraph.New();
			SendWaveEnded end = graph.AddNode(new SendWaveEnded { relation = Relation.HOSTILE });
			AdvanceWave advance = graph.AddNode(new AdvanceWave());
			SendWaveStarted start = graph.AddNode(new SendWaveStarted { relation = Relation.HOSTILE });
			Data wave = graph.AddNode(new Data());
			InitMonsters monsters = graph.AddNode(new InitMonsters());
			graph.Link(end, "Sync", advance, "Sync");
			graph.Link(advance, "Sync", start, "Sync");
			graph.Link(start, "Sync", monsters, "Sync");
			graph.Link(wave, "Value", monsters, "Monsters");
			Probe next = graph.Watch(monsters, "Sync", advance, "waveIndex");
			Probe completed = graph.Watch(advance, "OnCompleted");

			for (int i = 0; i < 3; i++) {
				wave.value = new MonsterInfoList { Monster("Troll" + i, Slots.MON_1_MIDDLE) };
				end.Sync();
				EngineLoop.Step(0.1f);
			}

			Assert.Equal(new object[] { 1, 2 }, next.seen);
			Assert.Single(completed.seen);
			Assert.Equal(2, controller.currentWave);
			Assert.Equal(new[] { Relation.HOSTILE, Relation.HOSTILE, Relation.HOSTILE }, ended);
			Assert.Equal(2, started.Count);
			// The single remaining monster shows each placed wave replaced the previous monsters:
			// Troll0 and the first wave are gone, and Troll2 was never placed.
			Assert.Equal("Troll1", controller.AllSlots.WithFraction(Fractions.MONSTERS).Single().Title);
		}

		/// <summary>
		/// Checks the states with everyone alive, then all hostiles dead, then both sides dead;
		/// across the three states each of the six outputs fires exactly once.
		/// </summary>
		[Fact]
		public void J23_WaveAndBattleStatesAreWonLostOrRunning() {
			Fight();
			Flowgraph graph = TestGraph.New();
			CheckWaveState wave = graph.AddNode(new CheckWaveState());
			CheckBattleState battle = graph.AddNode(new CheckBattleState());
			string[] outputs = { "OnWaveWon", "OnWaveLost", "OnWaveRunning", "OnBattleWon", "OnBattleLost", "OnBattleRunning" };
			// The first three outputs belong to the wave node and the rest to the battle node; the
			// cast gives the conditional a common type.
			Probe[] probes = outputs.Select((o, i) => graph.Watch(i < 3 ? (Node)wave : battle, o)).ToArray();
			BattleSlots all = BattleController.Instance.AllSlots;
			System.Action<Relation, bool> setAlive = (side, alive) => all.WithRelation(side).ForEach(s => s.Alive = alive);

			wave.Sync();
			battle.Sync();
			setAlive(Relation.HOSTILE, false);
			wave.Sync();
			battle.Sync();
			setAlive(Relation.FRIENDLY, false);
			wave.Sync();
			battle.Sync();

			Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, probes.Select(p => p.seen.Count));
		}

		/// <summary>
		/// ShowVictory activates the victory object and runs; after 1 s the Battle scene is still
		/// loaded, and by 2.5 s the Map scene holds a BattleResult with the same battle info and
		/// WON. The started-quest key is then removed. The defeat path with removeKey false reports
		/// LOST and keeps the key.
		/// </summary>
		[Fact]
		public void J23_VictoryOrDefeatThenExitReachesTheMapWithTheResult() {
			TestGraph.InNewDataFolder(folder => {
				BattleController controller = Fight();
				controller.battlePanel.victory = new GameObject("victory");
				controller.battlePanel.defeat = new GameObject("defeat");
				// Deactivated first so the later activeSelf check shows ShowVictory turned it on.
				controller.battlePanel.victory.SetActive(false);
				Flowgraph graph = TestGraph.New();
				ShowVictory victory = graph.AddNode(new ShowVictory());
				ShowDefeat defeat = graph.AddNode(new ShowDefeat());
				ExitBattle won = graph.AddNode(new ExitBattle { state = BattleCompletionState.WON });
				ExitBattle lost = graph.AddNode(new ExitBattle { state = BattleCompletionState.LOST, removeKey = false });
				graph.Link(victory, "OnFinished", won, "Sync");
				graph.Link(defeat, "OnFinished", lost, "Sync");
				UserPrefs.SetStringWithKey(UserPrefsKey.key_started_quest_id, "q1");
				// Puts the scene manager in Battle so the later change to Map can be observed.
				SceneManager.sharedManager.changeSceneAsyncEx("Battle", null);

				victory.Sync();
				Assert.True(victory.isRunning && controller.battlePanel.victory.activeSelf);
				EngineLoop.Step(1f);
				Assert.Equal("Battle", Application.loadedLevelName);
				EngineLoop.Step(1.5f);

				BattleResult result = (BattleResult)SceneManager.sharedManager.sceneData;
				Assert.Equal("Map", Application.loadedLevelName);
				Assert.Same(controller.battle, result.battleInfo);
				Assert.Equal(BattleCompletionState.WON, result.battleCompletionState);
				Assert.False(victory.isRunning || UserPrefs.HasKey(UserPrefsKey.key_started_quest_id));

				UserPrefs.SetStringWithKey(UserPrefsKey.key_started_quest_id, "q1");
				defeat.Sync();
				EngineLoop.Step(2.5f);
				Assert.Equal(BattleCompletionState.LOST, ((BattleResult)SceneManager.sharedManager.sceneData).battleCompletionState);
				Assert.True(UserPrefs.HasKey(UserPrefsKey.key_started_quest_id));
			});
		}

		/// <summary>
		/// Wolf at 20 HP, Bear fully charged, Boar dead: the hostile refine keeps 2 living
		/// monsters. On the first run the picks are Wolf for damage, Bear for healer, Wolf for low
		/// health and Bear for super-charged. With the Wolf back at 100 HP, the second run's
		/// low-health refine fires OnNotFound.
		/// </summary>
		[Fact]
		public void J24_AiNodesNarrowTheCharactersAndPickOne() {
			Fight();
			Slot("Wolf").HP = 20;
			Slot("Bear").charge = 1f;
			Slot("Boar").Alive = false;
			Flowgraph graph = TestGraph.New();
			GetCharacters all = graph.AddNode(new GetCharacters());
			RefineByRelation hostile = graph.AddNode(new RefineByRelation { Relation = Relation.HOSTILE });
			graph.Link(all, "Sync", hostile, "Sync");
			graph.Link(all, "characters", hostile, "characters");
			Node[] refines = { new RefineDamageDealers(), new RefineHealers(), new RefineLowHealth(), new RefineSuperCharged() };
			Probe[] picked = refines.Select(refine => {
				Pick pick = graph.AddNode(new Pick());
				graph.AddNode(refine);
				graph.Link(hostile, "OnFound", refine, "Sync");
				graph.Link(hostile, "characters", refine, "characters");
				graph.Link(refine, "OnFound", pick, "Sync");
				graph.Link(refine, "characters", pick, "characters");
				return graph.Watch(pick, "OnValid", pick, "character");
			}).ToArray();
			Probe notLow = graph.Watch(refines[2], "OnNotFound");

			all.Sync();
			Slot("Wolf").HP = 100;
			all.Sync();

			Assert.Equal(2, ((BattleSlots)hostile.getValue("characters")).Count);
			// Only the first pick per probe is compared, which comes from the run with the wounded
			// Wolf.
			Assert.Equal(new[] { "Wolf", "Bear", "Wolf", "Bear" }, picked.Select(p => ((BattleSlotBase)p.seen[0]).Title));
			Assert.Single(notLow.seen);
		}

		/// <summary>
		/// An empty character list makes Pick fire OnInvalid rather than OnValid.
		/// </summary>
		[Fact]
		public void J24_PickWithNoCharactersIsInvalid() {
			Fight();
			Flowgraph graph = TestGraph.New();
			Data none = graph.AddNode(new Data { value = new BattleSlots() });
			Pick pick = graph.AddNode(new Pick());
			graph.Link(none, "Value", pick, "characters");
			Probe invalid = graph.Watch(pick, "OnInvalid");

			pick.Sync();

			Assert.Single(invalid.seen);
		}
	}
}
