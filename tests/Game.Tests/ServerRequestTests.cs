/*
 * Drives the cloud request nodes against the in-process game server: registering and logging in,
 * the server-info version check, the balance sheet download and the paged language strings. Each
 * test wires Probe nodes to the outputs it expects, fires a node's Sync and steps EngineLoop so
 * the replies arrive, then checks the probes, PlayerInfo and saved files. The EngineTest base
 * constructor resets the engine before this constructor resets the server. Tests that save player
 * data or cached files run inside a fresh data folder, so nothing carries over between tests.
 */
using System;
using AE;
using com.shephertz.app42.paas.sdk.csharp.storage;
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.saga.requests;
using Saga;
using UnityEngine;
using Xunit;
using LoginNode = flowgraph.nodes.saga.cloud.RequestLogin;
using BalanceNode = flowgraph.nodes.saga.cloud.RequestBalance;
using LanguageNode = flowgraph.nodes.saga.cloud.RequestLanguage;
using RegisterNode = flowgraph.nodes.saga.cloud.RequestRegister;

namespace Game.Tests {
	public class ServerRequestTests : EngineTest {
		public ServerRequestTests() {
			// The server's data is shared static state, and J16 edits it, so it is reset before
			// every test.
			GameServer.Server.Reset();
		}

		[Fact]
		public void J15_ANewNameRegistersAndLogsInAndATakenOrEmptyNameIsRefused() {
			TestGraph.InNewDataFolder(folder => {
				// The ids asserted below ("player-2", "user-2") depend on what the store already
				// holds, so it is reseeded first.
				DocumentStore.Reseed();
				Flowgraph graph = TestGraph.New();
				StringMy name = graph.AddNode(new StringMy { value = "cora" });
				StringMy pass = graph.AddNode(new StringMy { value = "cora-pass" });
				RegisterNode register = graph.AddNode(new RegisterNode());
				LoginNode login = graph.AddNode(new LoginNode());
				graph.Link(name, "Value", register, "userName");
				graph.Link(pass, "Value", register, "userPassword");
				graph.Link(name, "Value", login, "userName");
				graph.Link(pass, "Value", login, "userPass");
				// Register success fires the login's Sync, so a single register.Sync drives both
				// requests with the same name and password.
				graph.Link(register, "OnRegisterSuccess", login, "Sync");
				Probe registered = graph.Watch(register, "OnRegisterSuccess", register, "playerId");
				Probe loggedIn = graph.Watch(login, "OnLoginSuccess", login, "userId");
				Probe refused = graph.Watch(register, "OnRegisterFailed");

				register.Sync();
				// Two frames: the login only starts once the register success has fired.
				TestGraph.Steps(2);
				Assert.Equal(new object[] { "player-2" }, registered.seen);
				Assert.Equal(new object[] { "user-2" }, loggedIn.seen);
				// Load re-reads the saved player, so the check covers what registration stored,
				// not only the in-memory fields.
				PlayerInfo.sharedInstance.Load();
				Assert.Equal(new[] { "cora", "player-2" }, new[] { PlayerInfo.sharedInstance.userName, PlayerInfo.sharedInstance.playerId });

				// "ann" is a name the server already holds and "" is empty; each attempt must end
				// in OnRegisterFailed.
				foreach (string taken in new[] { "ann", "" }) {
					name.value = taken;
					register.Sync();
					EngineLoop.Step(0.1f);
				}
				Assert.Equal(2, refused.seen.Count);
				Assert.Equal("", PlayerInfo.sharedInstance.userId);
			});
		}

		[Fact]
		public void J16_ServerInfoIsAcceptedUnlessTheServerRunsANewerVersion() {
			// The error panel and its update panel start inactive, so the final check shows that
			// the version refusal turned them on.
			GameObject errors = new GameObject("errors");
			UIErrorPanel panel = errors.AddComponent<UIErrorPanel>();
			panel.panelUpdate = new GameObject("update");
			panel.panelUpdate.SetActive(false);
			errors.SetActive(false);
			Flowgraph graph = TestGraph.New();
			RequestServerInfo request = graph.AddNode(new RequestServerInfo());
			Probe finished = graph.Watch(request, "OnFinished", request, "serverInfo");
			Probe failed = graph.Watch(request, "OnFailed");

			request.Sync();
			EngineLoop.Step(0.1f);
			flowgraph.nodes.saga.data.ServerInfo info = Assert.IsAssignableFrom<flowgraph.nodes.saga.data.ServerInfo>(Assert.Single(finished.seen));
			Assert.Equal(1, info.getTableVersion("items"));
			// A near-zero timeDifference shows that the server's clock was read into PlayerInfo.
			Assert.True(Math.Abs(PlayerInfo.timeDifference.TotalSeconds) < 5);

			// A server at 0.5.3 is older and still accepted: OnFinished fires a second time.
			GameServer.Server.Data["server"]["majorVersion"] = 0;
			GameServer.Server.Data["server"]["minorVersion"] = 5;
			GameServer.Server.Data["server"]["revision"] = 3;
			request.Sync();
			EngineLoop.Step(0.1f);
			Assert.Equal(2, finished.seen.Count);

			// At 1.1.0 the server is newer, so OnFailed fires and the update panel is shown.
			GameServer.Server.Data["server"]["majorVersion"] = 1;
			GameServer.Server.Data["server"]["minorVersion"] = 1;
			GameServer.Server.Data["server"]["revision"] = 0;
			request.Sync();
			EngineLoop.Step(0.1f);
			Assert.Single(failed.seen);
			Assert.True(errors.activeSelf && panel.panelUpdate.activeSelf);
		}

		[Fact]
		public void J17_BalanceIsDownloadedAndKeptOnlyWithoutACurrentLocalCopy() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				BalanceNode balance = graph.AddNode(new BalanceNode());
				Probe success = graph.Watch(balance, "OnSuccess");

				// Clearing Data lets the second check tell whether a request went out at all.
				UnifiedRequest.Data = null;
				balance.Sync();
				EngineLoop.Step(0.1f);
				Assert.StartsWith("unit,hp", UnityFile.ReadFile("stats_sheet.csv", true));
				Assert.Single(success.seen);

				UnityFile.SaveFile("stats_sheet.csv", "cached", true);
				UnifiedRequest.Data = null;
				balance.Sync();
				// With a local stats_sheet.csv and no newer table version, Sync succeeds at once
				// and sends nothing, leaving Data null.
				Assert.Null(UnifiedRequest.Data);
				Assert.Equal(2, success.seen.Count);

				flowgraph.nodes.saga.data.ServerInfo newer = new flowgraph.nodes.saga.data.ServerInfo();
				// Server info declaring stats_sheet at version 2 makes the cached copy stale, so
				// the next Sync downloads it again and overwrites "cached".
				newer.Parse("{\"tables\":{\"stats_sheet\":2}}");
				PlayerInfo.sharedInstance.clientInfo.setServerInfo(newer);
				balance.Sync();
				EngineLoop.Step(0.1f);
				Assert.True(PlayerInfo.sharedInstance.clientInfo.isUpToDate("stats_sheet"));
				PlayerInfo.sharedInstance.clientInfo.setServerInfo(null);
				Assert.StartsWith("unit,hp", UnityFile.ReadFile("stats_sheet.csv", true));
				Assert.Equal(3, success.seen.Count);
			});
		}

		[Fact]
		public void J17_LanguageAsksForPagesUntilTheServerHasNoMore() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				LanguageNode language = graph.AddNode(new LanguageNode());
				Probe done = graph.Watch(language, "OnSuccess");

				// The analytics line in the captured log carries the page count: 3 for the first
				// run and 1 for the second, once the server has no more pages.
				string[] first = TestGraph.Output(() => { language.Sync(); TestGraph.Steps(3); });
				string[] second = TestGraph.Output(() => { language.Sync(); TestGraph.Steps(1); });

				Assert.Contains("Analytics event debug_stats/strings_downloaded_pages/3/0", first);
				Assert.Contains("Analytics event debug_stats/strings_downloaded_pages/1/0", second);
				Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 0), PlayerInfo.sharedInstance.clientInfo.LastLangDateTime);
				Assert.Equal(2, done.seen.Count);
				Assert.Equal(new[] { "Play", "Cancel" }, new[] { LocalLang.findTextWithStringId("menu_play"), LocalLang.findTextWithStringId("popup_cancel") });
			});
		}
	}
}
