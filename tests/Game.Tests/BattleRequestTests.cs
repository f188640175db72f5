/*
 * Tests the server-facing battle request nodes against GameServer.Server and DocumentStore. Both
 * are reset to seeded data in the constructor, which xUnit runs before each test. Enter is also
 * used by BattleNodeTests: it wires constant strings for player p-1001, quest q-1 and encounter
 * e-1 into RequestSpecificBattle. Each test syncs a request, steps the loop for the server's
 * answer, and checks the resulting BattleInfo, monster list or failure output.
 */
using com.shephertz.app42.paas.sdk.csharp.storage;
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.saga.battle;
using flowgraph.nodes.saga.cloud;
using Saga;
using Saga.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class BattleRequestTests : EngineTest {
		public BattleRequestTests() {
			GameServer.Server.Reset();
			DocumentStore.Reseed();
		}

		/// <summary>The seeded player's request for the battle of quest q-1, encounter e-1.</summary>
		internal static RequestSpecificBattle Enter(Flowgraph graph) {
			RequestSpecificBattle request = graph.AddNode(new RequestSpecificBattle());
			graph.Link(graph.AddNode(new StringMy { value = "p-1001" }), "Value", request, "playerId");
			graph.Link(graph.AddNode(new StringMy { value = "q-1" }), "Value", request, "questId");
			graph.Link(graph.AddNode(new StringMy { value = "e-1" }), "Value", request, "subQuestId");
			return request;
		}

		/// <summary>
		/// One step answers the request and one completes setup. Titles show the seeded squad plus
		/// a two-monster wave, the battle carries the seeded name, wave count 2 and player level 5,
		/// and the server's quest record now holds encounter e-1.
		/// </summary>
		[Fact]
		public void J18_SpecificBattleEntersTheQuestAndSetsUpItsFirstWave() {
			BattleController controller = BattleNodeTests.Scene();
			Flowgraph graph = TestGraph.New();
			RequestSpecificBattle request = Enter(graph);
			InitPvEBattle init = graph.AddNode(new InitPvEBattle());
			InitMonsters monsters = graph.AddNode(new InitMonsters());
			graph.Link(request, "OnSuccess", init, "Sync");
			graph.Link(request, "battleInfo", init, "battleInfo");
			graph.Link(init, "Sync", monsters, "Sync");
			Probe placed = graph.Watch(monsters, "Sync");

			request.Sync();
			EngineLoop.Step(0.1f);
			EngineLoop.Step(0.1f);

			Assert.Single(placed.seen);
			Assert.Equal(new[] { "Knight", "Priest", "Wolf", "Alpha" }, controller.AllSlots.ConvertAll(s => s.Title));
			Assert.Equal(new object[] { "Wolf den", 2, 5 }, new object[] { controller.battle.EnemyName, controller.battle.weavesCount, controller.battle.PlayerLevel });
			Assert.Equal("e-1", (string)GameServer.Server.Data["players"][0]["quest"]["EncounterID"]);
		}

		/// <summary>
		/// Wave 1 of q-1/e-1 yields a MonsterList led by a rooted Bear in MON_1_MIDDLE and passes
		/// isLast through. Wave 2 fires OnFailed, so the monsters probe sees one result only.
		/// </summary>
		[Fact]
		public void J18_RequestWaveGivesAWavesMonstersOrFails() {
			Flowgraph graph = TestGraph.New();
			StringMy quest = graph.AddNode(new StringMy { value = "q-1" });
			StringMy encounter = graph.AddNode(new StringMy { value = "e-1" });
			Number wave = graph.AddNode(new Number { value = 1 });
			RequestWave request = graph.AddNode(new RequestWave());
			graph.Link(quest, "Value", request, "questId");
			graph.Link(encounter, "Value", request, "encounterId");
			graph.Link(wave, "Value", request, "waveIndex");
			graph.Link(graph.AddNode(new BoolMy { value = true }), "Value", request, "isLast");
			Probe found = graph.Watch(request, "OnFinished", request, "monsters");
			Probe last = graph.Watch(request, "OnFinished", request, "isLast");
			Probe failed = graph.Watch(request, "OnFailed");

			request.Sync();
			EngineLoop.Step(0.1f);
			wave.value = 2;
			request.Sync();
			EngineLoop.Step(0.1f);

			MonsterList monsters = Assert.IsType<MonsterList>(Assert.Single(found.seen));
			Assert.True(monsters[0].Name == "Bear" && monsters[0].Rooted && monsters[0].Slot == Slots.MON_1_MIDDLE);
			Assert.Equal(new object[] { true }, last.seen);
			Assert.Single(failed.seen);
		}

		/// <summary>
		/// PvA for p-1001 gives a PVA battle against an enemy named "bo" with the Knight leading
		/// the squad, and it is not a valid PvP. PvP against p-1002 is valid, with the invader
		/// listed first and an Archer as enemy. The unknown player p-9 fires OnFailed.
		/// </summary>
		[Fact]
		public void J18_PvAAndPvPBattlesPitTheSquadAgainstAnotherPlayer() {
			Flowgraph graph = TestGraph.New();
			StringMy me = graph.AddNode(new StringMy { value = "p-1001" });
			StringMy target = graph.AddNode(new StringMy { value = "p-1002" });
			RequestPvABattle pva = graph.AddNode(new RequestPvABattle());
			RequestPvPBattle pvp = graph.AddNode(new RequestPvPBattle());
			graph.Link(me, "Value", pva, "playerId");
			graph.Link(me, "Value", pvp, "invaderPlayerId");
			graph.Link(target, "Value", pvp, "targetPlayerId");
			Probe pvaBattle = graph.Watch(pva, "OnFinished", pva, "battleInfo");
			Probe pvpBattle = graph.Watch(pvp, "OnFinished", pvp, "battleInfo");
			Probe pvpFailed = graph.Watch(pvp, "OnFailed");

			pva.Sync();
			pvp.Sync();
			EngineLoop.Step(0.1f);
			target.value = "p-9";
			pvp.Sync();
			EngineLoop.Step(0.1f);

			BattleInfo vsAi = (BattleInfo)Assert.Single(pvaBattle.seen);
			BattleInfo vsPlayer = (BattleInfo)Assert.Single(pvpBattle.seen);
			Assert.Equal(new object[] { BattleMode.PVA, "bo", "Knight" }, new object[] { vsAi.mode, vsAi.EnemyName, vsAi.PlayerUnits[0].Name });
			Assert.True(vsPlayer.IsValidPvP() && vsPlayer.pvpData[0].playerId == "p-1001" && vsPlayer.EnemyUnits[0].Name == "Archer");
			Assert.False(vsAi.IsValidPvP());
			Assert.Single(pvpFailed.seen);
		}
	}
}
