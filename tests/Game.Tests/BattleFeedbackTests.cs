/*
 * Drives battle, trail, asset-bundle and vault components through EngineLoop.Step and checks what
 * they leave behind: messages, icons and effect names on battle slots, SFX lines in the output,
 * camera shake, pooled objects, cached bundles and the server's stored data. Each test builds its
 * own scene and advances time in fixed steps, so the step count between an action and an assertion
 * is part of what is checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Saga.Common;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGraph;
using SkillAction = Saga.Database.Entities.Action;

namespace Game.Tests {
	public class BattleFeedbackTests : EngineTest {
		/// <summary>
		/// The knight is certain to crit (CritCh 1) and the bat to evade (EvCh 1), so one cleave
		/// must give the wolf exactly one number, -30 CRIT, and the bat only EVADE.
		/// </summary>
		[Fact]
		public void J35_ACriticalCleaveShowsOneNumberPerUnitLabelsIconsAndSoundsAndShakesTheCamera() {
			BackgroundMusic.EnableSfx(true);
			BattleController controller = BattleNodeTests.Scene();
			controller.gameObject.AddComponent<BattleEffectsController>();
			Camera camera = new GameObject("Camera").AddComponent<Camera>();
			CameraShaker shaker = camera.gameObject.AddComponent<CameraShaker>();
			// camera.rect.x serves as the shake offset: nonzero mid-shake, back to 0 once the
			// bite's seven steps are over.
			shaker.duration = 0.5f;
			shaker.amplitude = 0.02f;
			shaker.frequency = 2f;
			SkillAction guard = new SkillAction { Type = SkillTypes.BUFF, Stats = SkillStats.DmgRed, Value = 0.5f, Duration = 1, Icon = "shield" };
			SkillInfo cleave = new SkillInfo { mainAction = Act(SkillTypes.DAMAGE, 10, true), actions = { Act(SkillTypes.DAMAGE, 10), guard }, SoundAct = "swing", SoundHit = "clang" };
			SkillInfo bite = new SkillInfo { mainAction = Act(SkillTypes.DAMAGE, 5), SoundHit = "snap" };
			controller.setBattleInfo(new BattleInfo { PlayerLevel = 1, PlayerUnits = new UnitInfoList { Unit<UnitInfo>("Knight", Slots.UNIT_1, cleave) } }, () => { });
			Assert.True(controller.InitializePlayerUnits() && controller.InitializeEnemies(new MonsterInfoList {
				Unit<MonsterInfo>("Wolf", Slots.MON_1_MIDDLE, bite), Unit<MonsterInfo>("Bat", Slots.MON_1_UP, bite) }));
			BattleSlotUnit knight = (BattleSlotUnit)controller.AllSlots[0];
			BattleSlotMonster wolf = (BattleSlotMonster)controller.AllSlots[1], bat = (BattleSlotMonster)controller.AllSlots[2];
			knight.Entity.Stats.setStatValue(SkillStats.CritCh, 1f);
			bat.Entity.Stats.setStatValue(SkillStats.EvCh, 1f);
			wolf.sounds = wolf.gameObject.AddComponent<MonsterSounds>();
			wolf.sounds.hit = "yelp";
			float shook = 0f;

			string[] sounds = TestGraph.Output(() => {
				EngineLoop.Step(0.05f);
				knight.performSkill(cleave, controller.AllSlots.WithRelation(Relation.HOSTILE), wolf);
				while (wolf.HP == 100) EngineLoop.Step(0.05f);
				EngineLoop.Step(0.05f);
				Assert.Empty(wolf.helper.messages.shown);
				shook = camera.rect.x;
				EngineLoop.Step(0.05f);
				Assert.Equal(new[] { "-30 CRIT" }, wolf.helper.messages.shown);
				// The bite must show -1 BLOCK on the knight's panel and leave exactly one icon on
				// the knight, its effect having played ping.
				wolf.performSkill(bite, new BattleSlots { knight }, knight);
				Steps(7);
			}).Where(line => line.StartsWith("SFX")).ToArray();

			Assert.Equal(new[] { "EVADE" }, bat.helper.messages.shown);
			Assert.Equal(new[] { "-1 BLOCK" }, knight.helper.panelMessages.shown);
			// The cleave's act and hit sounds come first, then the wolf's own hit sound from its
			// MonsterSounds, the bite's hit sound and the knight's.
			Assert.Equal(new[] { "SFX swing", "SFX clang", "SFX yelp", "SFX snap", "SFX Knight-hit" }, sounds);
			Effect shield = Assert.Single(knight.icons);
			Assert.Equal("ping", knight.helper.effectsHelper.played[shield]);
			Assert.NotEqual(0f, shook);
			Assert.Equal(0f, camera.rect.x);

			knight.decreaseCooldown();
			Assert.Empty(knight.icons);
			Assert.Equal("disappear", knight.helper.effectsHelper.played[shield]);
			// Once the victory panel is up, a further bite must print no SFX line.
			controller.battlePanel.victory = new GameObject("Victory");
			controller.battlePanel.showVictory(() => { });
			Assert.DoesNotContain(TestGraph.Output(() => {
				wolf.performSkill(bite, new BattleSlots { knight }, knight);
				Steps(7);
			}), line => line.StartsWith("SFX"));
		}

		/// <summary>
		/// The pool must hand back the same spark and arrow objects afterwards, not new copies.
		/// </summary>
		[Fact]
		public void J35_ALandingTrailLeavesItsImpactOnTheTargetForItsTimeThenPoolsIt() {
			PrefabManager pool = new GameObject("Pool").AddComponent<PrefabManager>();
			GameObject spark = new GameObject("spark"), arrow = new GameObject("arrow");
			spark.AddComponent<BattleTrail>().speedScale = 0.3f;
			arrow.AddComponent<BattleTrail>().impactPrefab = "spark";
			spark.SetActive(false);
			arrow.SetActive(false);
			pool.prefabs = new[] { spark, arrow };
			Transform wolf = new GameObject("Wolf").transform;
			wolf.position = new Vector3(10f, 0f, 0f);

			GameObject shot = pool.create("arrow", Vector3.zero);
			shot.GetComponent<BattleTrail>().target = wolf;
			shot.SetActive(true);
			shot.transform.position = new Vector3(9f, 1f, 0f);
			// Deactivating the shot counts as its landing here: the impact must be the wolf's
			// first child, at the shot's last position.
			shot.SetActive(false);

			GameObject impact = wolf.GetChild(0).gameObject;
			Assert.Equal("spark", impact.name);
			Assert.Equal(new Vector3(9f, 1f, 0f), impact.transform.position);
			// Active after 0.2 s and inactive after 0.4 s, so the spark's time on the target lies
			// between the two.
			EngineLoop.Step(0.2f);
			Assert.True(impact.activeSelf);
			EngineLoop.Step(0.2f);
			Assert.False(impact.activeSelf);
			Assert.Same(impact, pool.create("spark", Vector3.zero));
			Assert.Same(shot, pool.create("arrow", Vector3.zero));
		}

		[Fact]
		public void J35_AnItemCastInABattleLeavesItsTrailsImpactOnTheTarget() {
			BattleController controller = BattleNodeTests.Scene();
			controller.prefabManager = new GameObject("Pool").AddComponent<PrefabManager>();
			GameObject spark = new GameObject("spark"), glow = new GameObject("glow");
			glow.AddComponent<BattleTrail>().impactPrefab = "spark";
			spark.SetActive(false);
			glow.SetActive(false);
			controller.prefabManager.prefabs = new[] { spark, glow };
			controller.battle = new BattleInfo { PlayerLevel = 1, PlayerUnits = new UnitInfoList { Unit<UnitInfo>("Knight", Slots.UNIT_1, new SkillInfo()) } };
			controller.InitializePlayerUnits();
			BattleSlotBase knight = controller.AllSlots[0];
			SkillAction heal = new SkillAction { Type = SkillTypes.HEAL, Stats = SkillStats.Hp, Value = 10, trail = "glow" };

			// The heal's glow trail must, within six steps, leave its spark impact as the knight's
			// first child.
			SkillNodeTests.Cast(TestGraph.New(), null, knight, new SkillInfo { mainAction = heal }).Sync();
			Steps(6);

			Assert.Equal("spark", knight.transform.GetChild(0).name);
		}

		[Fact]
		public void J36_ABattlePackLoadsFromItsFileThenFromTheCacheForTheSameVersion() {
			// A fresh file name keeps this URL out of Caching, which keys bundles by URL and
			// version.
			string file = Path.Combine(Path.GetTempPath(), "pack-" + Guid.NewGuid().ToString("N") + ".bundle");
			File.WriteAllText(file, "pack");
			string url = new Uri(file).AbsoluteUri;
			List<string> seen = new List<string>();
			AssetBundle first = null;
			GameObject go = new GameObject("Loader");
			BattlePackLoader.Load(go, url, 1, b => { first = first ?? b; seen.Add(b.name); }, seen.Add);
			Steps(2);
			// With the file gone, the second version 1 load can succeed only from the cache;
			// version 2 has nothing to read and must report the error.
			File.Delete(file);
			BattlePackLoader.Load(go, url, 1, b => seen.Add(b.name), seen.Add);
			BattlePackLoader.Load(go, url, 2, b => seen.Add(b.name), seen.Add);
			Steps(2);

			string name = Path.GetFileNameWithoutExtension(file);
			Assert.Equal(3, seen.Count);
			Assert.Equal(new[] { name, name }, seen.Take(2));
			Assert.StartsWith("Couldn't load asset bundle '" + url + "'\n", seen[2]);
			// first was a real bundle (its name was recorded), so false here means it has been
			// destroyed by the end.
			Assert.False(first);
		}

		[Fact]
		public void J36_TheDropViewerOpensInTheVaultOnlyAndClosingPutsTheVaultBackAndSavesItsLoot() {
			// Clears data earlier tests wrote before this one adds a quest and an axe.
			GameServer.Server.Reset();
			GameServer.Server.Data["players"][0]["quest"] = new JsonObject { ["QuestID"] = "q1" };
			GameServer.Server.Data["players"][0]["items"] = new JsonArray(new JsonObject { ["Id"] = "axe" });
			PlayerInfo.sharedInstance.playerId = "p-1001";
			new GameObject("Menu").AddComponent<AETopMenu>();
			GameObject vault = new GameObject("Vault");
			vault.AddComponent<Camera>();
			vault.AddComponent<SceneVault>();
			VaultItemsAssambler items = vault.AddComponent<VaultItemsAssambler>();
			vault.AddComponent<VaultPlayerItemsAssambler>();
			InventoryItemInfoList kept = new InventoryItemInfoList { new InventoryItemInfo { Id = "sword" } };
			items.SetItems(kept, 4);
			Chamber.CurrentChamberID = "Map";
			Chamber.GoingToChamberID = "Vault";

			// With CurrentChamberID still Map, the first start must print only the vault error.
			Assert.Equal(new[] { "ItemsDropViewer Error : Enter vault first!" }, TestGraph.Output(ItemsDropViewer.TestStart));
			EngineLoop.Step(0.1f);
			ItemsDropViewer.TestStart();
			EngineLoop.Step(0.1f);
			// The vault's items are emptied and the inventory fetched, so stopping with true must
			// restore the kept list object and write the server's axe into the quest's LootItems.
			items.SetItems(new InventoryItemInfoList(), 8);
			AE.UnifiedRequest.Instance.AppendRequest(AE.RequestMode.PlayerInventory);
			AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.PlayerID, "p-1001");
			AE.UnifiedRequest.Instance.Send(data => { });
			EngineLoop.Step(0.1f);
			ItemsDropViewer.TestStop(true);
			EngineLoop.Step(0.1f);

			Assert.Same(kept, items.AllItems);
			Assert.Equal("axe", (string)GameServer.Server.Data["players"][0]["quest"]["LootItems"][0]["Id"]);
			Assert.Null(GameObject.Find("New Game Object"));
		}
	}
}
