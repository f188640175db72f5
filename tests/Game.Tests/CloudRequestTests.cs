/*
 * Drives the cloud request nodes against a reseeded document store, checking both what they emit
 * and what they leave in saved player data and in the store. Each test builds a graph with
 * TestGraph, links string nodes into request inputs and watches outputs with probes. It fires a
 * request with Sync, then advances the engine with EngineLoop.Step so the reply can be delivered.
 * Results are read back through PlayerInfo.Load, the client table versions, or the Find helper,
 * which fetches a raw document by collection and id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp.storage;
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.saga.cloud;
using flowgraph.nodes.saga.data;
using flowgraph.nodes.saga.requests;
using Saga;
using Saga.Database.Entities;
using UnityEngine;
using Xunit;
using LoginNode = flowgraph.nodes.saga.cloud.RequestLogin;

namespace Game.Tests {
	public class CloudRequestTests : EngineTest {
		/// <summary>
		/// xUnit builds a new instance for every test, so reseeding here gives each test the same
		/// starting documents, even though several tests rewrite players and pitems.
		/// </summary>
		public CloudRequestTests() {
			DocumentStore.Reseed();
		}

		/// <summary>
		/// The captured document is returned straight after the call, so it is non-null only when
		/// the storage service runs the callback before FindDocumentById returns; a reply that is
		/// not a Storage also gives null.
		/// </summary>
		static Storage Find(string collection, string docId) {
			Storage found = null;
			Cloud.storageService.FindDocumentById("game_db", collection, docId, new DbUtils.App42CallbackToDelegate(r => found = r as Storage));
			return found;
		}

		[Fact]
		public void J15_LoginSavesTheIdsAndAWrongPasswordSendsBackToLogin() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				StringMy name = graph.AddNode(new StringMy { value = "ann" });
				StringMy pass = graph.AddNode(new StringMy { value = "ann-pass" });
				LoginNode login = graph.AddNode(new LoginNode());
				graph.Link(name, "Value", login, "userName");
				graph.Link(pass, "Value", login, "userPass");
				Probe success = graph.Watch(login, "OnLoginSuccess", login, "playerId");
				Probe failed = graph.Watch(login, "OnLoginFailed", login, "error");

				login.Sync();
				EngineLoop.Step(0.1f);
				Assert.Equal(new object[] { "p-1001" }, success.seen);
				// Loading from disk rather than reading memory shows that a successful login saved
				// the user id.
				PlayerInfo.sharedInstance.Load();
				Assert.Equal("u-1001", PlayerInfo.sharedInstance.userId);

				pass.value = "wrong";
				// Clearing the level name first lets the assertion below prove that the failed
				// login itself loaded the login scene.
				Application.loadedLevelName = null;
				TestGraph.Output(() => { login.Sync(); EngineLoop.Step(0.1f); });
				PlayerInfo.sharedInstance.Load();
				// The wrong password clears the saved player id and does not fire OnLoginFailed:
				// the failed probe later holds only the unknown-user message.
				Assert.Equal("", PlayerInfo.sharedInstance.playerId);
				Assert.Equal(SceneIDs.Login, Application.loadedLevelName);

				name.value = "nobody";
				login.Sync();
				EngineLoop.Step(0.1f);
				// An unknown user name fires OnLoginFailed with the store's error text, and
				// OnLoginSuccess stays at its single earlier hit.
				Assert.Equal(new object[] { "No document found in players" }, failed.seen);
				Assert.Single(success.seen);
			});
		}

		[Fact]
		public void J16_ServerInfoIsReadAndATableMarkedUpToDate() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				RequestServer server = graph.AddNode(new RequestServer());
				SetOrUpdateServerInfo set = graph.AddNode(new SetOrUpdateServerInfo());
				IsTableUpToDate check = graph.AddNode(new IsTableUpToDate { tableName = "stats_sheet" });
				MarkTableUpToDate mark = graph.AddNode(new MarkTableUpToDate { tableName = "stats_sheet" });
				IsTableUpToDate recheck = graph.AddNode(new IsTableUpToDate { tableName = "stats_sheet" });
				// Every downstream node takes serverInfo from the same RequestServer output, and
				// control runs set, then check, then mark only on OnOutDated, then recheck.
				foreach (Node node in new Node[] { set, check, mark, recheck }) graph.Link(server, "serverInfo", node, "serverInfo");
				graph.Link(server, "OnSuccess", set, "Sync");
				graph.Link(set, "Sync", check, "Sync");
				graph.Link(check, "OnOutDated", mark, "Sync");
				graph.Link(mark, "Sync", recheck, "Sync");
				Probe upToDate = graph.Watch(recheck, "OnUpToDate");
				// Both tables start at client version 0, so stats_sheet is out of date and the
				// OnOutDated branch must run before recheck can report up to date.
				PlayerInfo.sharedInstance.clientInfo.setTableVersion("items", 0);
				PlayerInfo.sharedInstance.clientInfo.setTableVersion("stats_sheet", 0);

				TestGraph.Output(() => { server.Sync(); EngineLoop.Step(0.1f); });

				Assert.Single(upToDate.seen);
				// Items is never marked, so its diff stays 2 against client version 0, while
				// stats_sheet reads back as 1 after a reload, showing MarkTableUpToDate saved it.
				Assert.Equal(2, PlayerInfo.sharedInstance.clientInfo.getTableVersionDiff("items"));
				PlayerInfo.sharedInstance.Load();
				Assert.Equal(1, PlayerInfo.sharedInstance.clientInfo.getTableVersion("stats_sheet"));
			});
		}

		[Fact]
		public void J16_RequestTimeStoresTheClientClockLessTheServers() {
			Flowgraph graph = TestGraph.New();
			RequestTime time = graph.AddNode(new RequestTime());
			Probe done = graph.Watch(time, "OnSuccess", time, "Time");

			TestGraph.Output(() => { time.Sync(); EngineLoop.Step(0.1f); });

			// Time is the server clock in UTC and must lie within five seconds of UtcNow;
			// timeDifference is the local clock minus it, so on a machine two hours ahead of UTC
			// it is about two hours.
			DateTime server = (DateTime)Assert.Single(done.seen);
			Assert.InRange(DateTime.UtcNow - server, TimeSpan.Zero, TimeSpan.FromSeconds(5));
			Assert.InRange(DateTime.Now - server - PlayerInfo.timeDifference, TimeSpan.Zero, TimeSpan.FromSeconds(5));
		}

		[Fact]
		public void J17_ItemsAreDownloadedOnlyWhenTheirVersionChanged() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				RequestItems items = graph.AddNode(new RequestItems());
				Probe done = graph.Watch(items, "OnSuccess");
				ServerInfo server = new ServerInfo();
				// Server version 2 against client version 1 makes the first Sync see a diff of 1
				// and request the table.
				server.Parse("{\"tables\":{\"items\":2}}");
				PlayerInfo.sharedInstance.clientInfo.setServerInfo(server);
				PlayerInfo.sharedInstance.clientInfo.setTableVersion("items", 1);

				// Only the first Sync is followed by a step; the second and third still count
				// toward the three OnSuccess hits, so they finish at once, first from the cache
				// and, once the cache is emptied, from the saved file.
				string[] log = TestGraph.Output(() => {
					items.Sync();
					EngineLoop.Step(0.1f);
					items.Sync();
					Cache.sharedInstance.items = new ItemList();
					items.Sync();
				});

				Assert.Equal(new[] { "Warning: ITEMS VERSION DIFF 1 : REQUESTING...", "ITEMS LOADED FROM CACHE0 : REQUESTING...", "Warning: ITEMS LOADED FROM FILE" }, log);
				Assert.Equal(3, done.seen.Count);
				Assert.Equal(3, Cache.sharedInstance.items.Count);
				Assert.True(PlayerInfo.sharedInstance.clientInfo.isUpToDate("items"));
			});
		}

		[Fact]
		public void J17_RequestCollectionsListsTheDatabase() {
			Flowgraph graph = TestGraph.New();
			RequestCollections request = graph.AddNode(new RequestCollections());
			Probe done = graph.Watch(request, "OnFinished", request, "collections");

			TestGraph.Output(() => { request.Sync(); EngineLoop.Step(0.1f); });

			IList<Storage.JSONDocument> collections = (IList<Storage.JSONDocument>)Assert.Single(done.seen);
			Assert.Equal(new[] { "items", "pitems", "players", "server", "squads", "waves" }, collections.Select(d => SimpleJSON.JSON.Parse(d.jsonDoc)["name"].Value));
		}

		[Fact]
		public void J18_PlayerAndUserLookupsGiveTheirIdsOrFail() {
			Flowgraph graph = TestGraph.New();
			StringMy userId = graph.AddNode(new StringMy { value = "u-1001" });
			StringMy userName = graph.AddNode(new StringMy { value = "ann" });
			RequestPlayerInfoByUserId player = graph.AddNode(new RequestPlayerInfoByUserId());
			RequestUser user = graph.AddNode(new RequestUser());
			graph.Link(userId, "Value", player, "userId");
			graph.Link(userName, "Value", user, "userName");
			Probe playerFound = graph.Watch(player, "OnFinished", player, "playerId");
			Probe playerFailed = graph.Watch(player, "OnFailed");
			Probe userFound = graph.Watch(user, "OnFinished", user, "userId");
			Probe userFailed = graph.Watch(user, "OnFailed");

			// The first round uses seeded ids and succeeds; the second uses ids absent from the
			// store, so each node fires OnFailed once and OnFinished only for the first round.
			player.Sync();
			user.Sync();
			EngineLoop.Step(0.1f);
			userId.value = "u-404";
			userName.value = "nobody";
			player.Sync();
			user.Sync();
			EngineLoop.Step(0.1f);

			Assert.Equal(new object[] { "p-1001" }, playerFound.seen);
			Assert.Equal(new object[] { "u-1001" }, userFound.seen);
			Assert.Single(playerFailed.seen);
			Assert.Single(userFailed.seen);
		}

		[Fact]
		public void J18_TheFacebookIdIsStoredInTheUsersPlayerDocument() {
			Flowgraph graph = TestGraph.New();
			StringMy userId = graph.AddNode(new StringMy { value = "u-1002" });
			StringMy fbUserId = graph.AddNode(new StringMy { value = "fb-42" });
			RequestUpdateUserFacebookId update = graph.AddNode(new RequestUpdateUserFacebookId());
			graph.Link(userId, "Value", update, "userId");
			graph.Link(fbUserId, "Value", update, "fbUserId");
			Probe success = graph.Watch(update, "OnSuccess");
			Probe failed = graph.Watch(update, "OnFailed");

			update.Sync();
			EngineLoop.Step(0.1f);
			Assert.Single(success.seen);
			// Reading the raw document shows the update wrote the Facebook id and kept the stored
			// password, so the player document is changed rather than replaced.
			Player player = SagaRequest.deserializeResult<Player>(Find("players", "p-1002"));
			Assert.Equal("fb-42", player.FacebookId);
			Assert.Equal("bo-pass", player.Password);

			userId.value = "u-404";
			update.Sync();
			EngineLoop.Step(0.1f);
			Assert.Single(failed.seen);
			Assert.Single(success.seen);
		}

		[Fact]
		public void J18_AnUnansweredRequestTimesOut() {
			SagaRequest request = new SagaRequest { options = SagaRequest.Options.Timeout };
			List<SagaRequest> finished = new List<SagaRequest>();
			SagaRequestHandler.Instance.OnRequestFinished += finished.Add;

			request.start();
			// Nothing answers this request, so nothing finishes one second short of
			// TimeoutSeconds; two more seconds pass the limit and the handler reports the request
			// as TimedOut.
			EngineLoop.Step(SagaRequest.TimeoutSeconds - 1f);
			Assert.Empty(finished);
			EngineLoop.Step(2f);

			Assert.Equal(SagaRequest.Status.TimedOut, Assert.Single(finished).status);
		}

		[Fact]
		public void J37_DbUtilsGivesAnItemByTitleIdOrIdAndGems() {
			// Each call logs one line: the three gifts to an existing player succeed, and gems for
			// an unknown player log the store's not-found error.
			string[] log = TestGraph.Output(() => {
				DbUtils.giveItemWithTitleIdTo("p-1001", "item_sword_iron", 3);
				DbUtils.giveItemWithIdTo("p-1001", "3", 1);
				DbUtils.giveGemsTo("p-1001", 5);
				DbUtils.giveGemsTo("p-404", 5);
			});

			Assert.Equal(new[] { "Item(s) added :)", "Item(s) added :)", "Gems(s) added :)", "No document found in players" }, log);
			// The item document ends with counts for ids 1, 2 and 3, and the player document keeps
			// its password, so giving gems does not overwrite other fields.
			Assert.Equal("{\"items\":{\"1\":2,\"2\":3,\"3\":1}}", Find("pitems", "b-1001").jsonDocList[0].jsonDoc);
			Player player = SagaRequest.deserializeResult<Player>(Find("players", "p-1001"));
			Assert.Equal(25, player.Gems);
			Assert.Equal("ann-pass", player.Password);
		}
	}
}
