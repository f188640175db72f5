using System;
using AE;
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.saga.requests;
using Saga;
using UnityEngine;
using Xunit;
using BalanceNode = flowgraph.nodes.saga.cloud.RequestBalance;
using LanguageNode = flowgraph.nodes.saga.cloud.RequestLanguage;
using RegisterNode = flowgraph.nodes.saga.cloud.RequestRegister;

namespace Game.Tests {
	public class ServerRequestTests : EngineTest {
		public ServerRequestTests() {
			GameServer.Server.Reset();
		}

		[Fact]
		public void J15_RegisterStoresTheNewIdsAndRefusesAnEmptyName() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				StringMy name = graph.AddNode(new StringMy { value = "ann" });
				RegisterNode register = graph.AddNode(new RegisterNode());
				graph.Link(name, "Value", register, "userName");
				Probe registered = graph.Watch(register, "OnRegisterSuccess", register, "playerId");
				Probe refused = graph.Watch(register, "OnRegisterFailed");

				register.Sync();
				Assert.Equal(new object[] { "player-2" }, registered.seen);
				PlayerInfo.sharedInstance.Load();
				Assert.Equal(new[] { "ann", "user-2" }, new[] { PlayerInfo.sharedInstance.userName, PlayerInfo.sharedInstance.userId });

				name.value = "";
				register.Sync();
				Assert.Single(refused.seen);
				Assert.Equal("", PlayerInfo.sharedInstance.userId);
			});
		}

		[Fact]
		public void J16_ServerInfoIsAcceptedUnlessTheServerRunsANewerVersion() {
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
			flowgraph.nodes.saga.data.ServerInfo info = Assert.IsAssignableFrom<flowgraph.nodes.saga.data.ServerInfo>(Assert.Single(finished.seen));
			Assert.Equal(1, info.getTableVersion("items"));
			Assert.True(Math.Abs(PlayerInfo.timeDifference.TotalSeconds) < 5);

			GameServer.Server.Data["server"]["minorVersion"] = 1;
			request.Sync();
			Assert.Single(failed.seen);
			Assert.True(errors.activeSelf && panel.panelUpdate.activeSelf);
		}

		[Fact]
		public void J17_BalanceIsDownloadedOnlyWithoutACurrentLocalCopy() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				BalanceNode balance = graph.AddNode(new BalanceNode());
				Probe fromFile = graph.Watch(balance, "OnSuccess");

				UnifiedRequest.Data = null;
				balance.Sync();
				Assert.StartsWith("unit,hp", UnifiedRequest.Data.Balance);
				Assert.False(balance.isRunning);

				UnityFile.SaveFile("stats_sheet.csv", "cached", true);
				UnifiedRequest.Data = null;
				balance.Sync();
				Assert.Null(UnifiedRequest.Data);
				Assert.Single(fromFile.seen);

				flowgraph.nodes.saga.data.ServerInfo newer = new flowgraph.nodes.saga.data.ServerInfo();
				newer.Parse("{\"tables\":{\"stats_sheet\":2}}");
				PlayerInfo.sharedInstance.clientInfo.setServerInfo(newer);
				balance.Sync();
				PlayerInfo.sharedInstance.clientInfo.setServerInfo(null);
				Assert.NotNull(UnifiedRequest.Data);
				Assert.Single(fromFile.seen);
			});
		}

		[Fact]
		public void J17_LanguageAsksForPagesUntilTheServerHasNoMore() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				LanguageNode language = graph.AddNode(new LanguageNode());
				Probe done = graph.Watch(language, "OnSuccess");

				string[] first = TestGraph.Output(language.Sync);
				string[] second = TestGraph.Output(language.Sync);

				Assert.Contains("Analytics event debug_stats/strings_downloaded_pages/3/0", first);
				Assert.Contains("Analytics event debug_stats/strings_downloaded_pages/1/0", second);
				Assert.Equal(new DateTime(2026, 5, 1, 10, 0, 0), PlayerInfo.sharedInstance.clientInfo.LastLangDateTime);
				Assert.Equal(2, done.seen.Count);
			});
		}
	}
}
