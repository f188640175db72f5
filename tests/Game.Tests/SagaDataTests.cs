/*
 * Covers the game-specific data nodes and helpers: the login check on the stored Facebook id,
 * profile parsing and picture URLs, saving and reading player and user ids, and telling new users
 * from returning ones. It also covers the table cache, the JSON helpers, DbBase mapping and
 * UserPrefs. Tests that touch saved data run inside a fresh data folder, so each one starts with
 * nothing stored.
 */
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.facebook;
using flowgraph.nodes.IO;
using flowgraph.nodes.saga.ae;
using flowgraph.nodes.saga.data;
using Saga.Database;
using Saga.Database.Entities;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class SagaDataTests : EngineTest {
		[Fact]
		public void J10_CheckLoginBranchesOnTheStoredFacebookId() {
			Flowgraph graph = TestGraph.New();
			CheckLogin check = graph.AddNode(new CheckLogin());
			Probe login = graph.Watch(check, "OnDoLogin");
			Probe noLogin = graph.Watch(check, "OnDontLogin");

			// An empty Facebook id fires OnDoLogin and a set one fires OnDontLogin; the id is
			// cleared afterwards because PlayerInfo.sharedInstance outlives this test.
			PlayerInfo.sharedInstance.facebookId = "";
			check.Sync();
			PlayerInfo.sharedInstance.facebookId = "1001";
			check.Sync();
			PlayerInfo.sharedInstance.facebookId = "";

			Assert.Single(login.seen);
			Assert.Single(noLogin.seen);
		}

		[Fact]
		public void J10_GetUserInfoReadsAProfileAndBuildsItsPictureUrl() {
			Assert.Equal("Ann", GetUserInfo.DeserializeJSONProfile("{\"id\":\"7\",\"first_name\":\"Ann\"}").FirstName);
			// The URL is built from the id, the width and the type, and asks for redirect=false.
			Assert.Equal("/42/picture?g&width=50&type=square&redirect=false", GetUserInfo.GetPictureURL("42", 50, null, "square"));
		}

		[Fact]
		public void J15_IdsSetInTheGraphAreSavedAndReadBack() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				StringMy playerId = graph.AddNode(new StringMy { value = "p-1" });
				StringMy userId = graph.AddNode(new StringMy { value = "u-1" });
				SetPlayerId setPlayer = graph.AddNode(new SetPlayerId());
				SetUserId setUser = graph.AddNode(new SetUserId());
				GetUser getUser = graph.AddNode(new GetUser());
				GetPlayerId getPlayer = graph.AddNode(new GetPlayerId());
				graph.Link(playerId, "Value", setPlayer, "playerId");
				graph.Link(userId, "Value", setUser, "userId");
				graph.Link(setPlayer, "Sync", setUser, "Sync");
				graph.Link(getUser, "Sync", getPlayer, "Sync");
				Probe user = graph.Watch(getUser, "Sync", getUser, "userId");
				Probe player = graph.Watch(getPlayer, "OnSuccess", getPlayer, "playerId");

				setPlayer.Sync();
				// Overwriting the in-memory user id before GetUser shows that GetUser gives back
				// the saved u-1, not the current field.
				PlayerInfo.sharedInstance.userId = "not saved";
				getUser.Sync();

				Assert.Equal(new object[] { "u-1" }, user.seen);
				Assert.Equal(new object[] { "p-1" }, player.seen);
			});
		}

		[Fact]
		public void J15_GetUserExTellsNewFromReturningPlayers() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				GetUserEx getUser = graph.AddNode(new GetUserEx());
				Probe newUser = graph.Watch(getUser, "OnNewUser", getUser, "userName");
				Probe oldUser = graph.Watch(getUser, "OnOldUser", getUser, "userName");

				// With nothing saved the user is new and userName is the device's unique
				// identifier; after a saved name and id, the same node reports an old user by that
				// name.
				getUser.Sync();
				PlayerInfo.sharedInstance.userName = "ann";
				PlayerInfo.sharedInstance.userId = "u-2";
				PlayerInfo.sharedInstance.Save();
				getUser.Sync();

				Assert.Equal(new object[] { SystemInfo.deviceUniqueIdentifier }, newUser.seen);
				Assert.Equal(new object[] { "ann" }, oldUser.seen);
			});
		}

		[Fact]
		public void J40_SaveToCacheReplacesTheItemsTableOnly() {
			Flowgraph graph = TestGraph.New();
			ItemList items = new ItemList();
			Data data = graph.AddNode(new Data { value = items });
			Data other = graph.AddNode(new Data { value = new ItemList() });
			SaveToCache saveItems = graph.AddNode(new SaveToCache { tableName = "items" });
			SaveToCache saveNpcs = graph.AddNode(new SaveToCache { tableName = "npcs" });
			graph.Link(data, "Value", saveItems, "Data");
			graph.Link(saveItems, "Sync", saveNpcs, "Sync");
			graph.Link(other, "Value", saveNpcs, "Data");
			Probe next = graph.Watch(saveNpcs, "Sync");

			saveItems.Sync();

			// The cache holds the very list passed in, and the npcs save still passes Sync on.
			Assert.Same(items, Cache.sharedInstance.getTableWithName<ItemList>("items"));
			Assert.Single(next.seen);
		}

		[Fact]
		public void J41_TestJSONUseagePrintsTheArrayEntries() {
			string[] lines = TestGraph.Output(() => {
				new GameObject("json").AddComponent<TestJSONUseage>();
				EngineLoop.Step(0.1f);
			});
			// One engine step lets the component run and log its single line.
			Assert.Equal(new[] { "1 : val1 , 2 : val2" }, lines);
		}

		[Fact]
		public void J41_JSONSerializerListsInterfacesAndWritesMarkedFields() {
			string[] lines = TestGraph.Output(() => {
				new GameObject("serializer").AddComponent<MonoJSONSerializerTest>();
				EngineLoop.Step(0.1f);
			});
			JSONClass json = JSONSerializer.Serialize(new TestClass { intVal = 128, floatVal = 2.5f });

			Assert.Equal("JUST DO IT!", lines[0]);
			Assert.Contains(lines, line => line.EndsWith(": IEnumerable`1 , isOf IEnumerable : False, isOf IEnumerable<T> : True"));
			// Marked fields are written under their keys, with the values as strings 128 and 2.5.
			Assert.Equal("{\"ival\":\"128\",\"fval\":\"2.5\"}", json.ToString());
		}

		/// <summary>
		/// Test entity that maps three properties to JSON keys through the Db attribute, one of
		/// them a nested profile object.
		/// </summary>
		public class Hero : DbBase {
			[Db("name")]
			public string Name { get; set; }
			[Db("level")]
			public int Level { get; set; }
			[Db("profile")]
			public GetUserInfo.FacebookProfile Profile { get; set; }
		}

		[Fact]
		public void DbBaseReadsMarkedKeysAndWritesThemBack() {
			Hero hero = new Hero { Name = "kept" };
			// Parse sets only the keys present, so Name keeps its value while the nested profile
			// is filled. The unknown other key is neither kept nor written back. ToString lists
			// the keys in the order the properties are declared.
			Assert.True(hero.Parse("{\"level\":3,\"profile\":{\"first_name\":\"Bo\"},\"other\":1}"));
			Assert.Equal("kept", hero.Name);
			Assert.Equal(3, hero.Level);
			Assert.Equal("Bo", hero.Profile.FirstName);
			Assert.Equal("{\"name\":\"kept\",\"level\":3,\"profile\":{\"first_name\":\"Bo\"}}", hero.ToString());
			// A top-level array, a string where an int is expected, and text that is not JSON each
			// make Parse return false.
			Assert.False(hero.Parse("[1]"));
			Assert.False(hero.Parse("{\"level\":\"high\"}"));
			Assert.False(hero.Parse("not json"));
		}

		[Fact]
		public void UserPrefsDefaultsAndRemoval() {
			TestGraph.InNewDataFolder(folder => {
				// Unset keys read as an empty string, false and 0.
				Assert.Equal("", UserPrefs.GetStringByKey(UserPrefsKey.key_map_open_region));
				Assert.False(UserPrefs.GetBoolWithKey(UserPrefsKey.key_bs_tut_passed));
				Assert.Equal(0L, UserPrefs.GetLongByKey(UserPrefsKey.key_dungeon_timer_ended));
				UserPrefs.SetStringWithKey(UserPrefsKey.key_started_quest_id, "q-1");
				UserPrefs.SetBoolWithKey(UserPrefsKey.key_bs_tut_passed, true);
				Assert.True(UserPrefs.GetBoolWithKey(UserPrefsKey.key_bs_tut_passed));

				// Deleting the current quest removes the started quest key, and rewind then clears
				// the remaining tutorial flag as well.
				new AEDeleteCurrentQuest().Sync();
				Assert.False(UserPrefs.HasKey(UserPrefsKey.key_started_quest_id));
				UserPrefs.rewind();
				Assert.False(UserPrefs.HasKey(UserPrefsKey.key_bs_tut_passed));
			});
		}
	}
}
