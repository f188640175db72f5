/*
 * Runs flowgraph UI nodes against real GameObjects. Each test builds a graph, adds and links
 * nodes, and watches outputs with probes. It then fires a node's Sync and drives the panels or the
 * engine loop. Nodes find panels by popUpId, so NewPanel builds an inactive panel with that id,
 * and tests check activeSelf to see whether a node showed or hid it.
 */
using flowgraph;
using flowgraph.nodes.data;
using flowgraph.nodes.saga.animation;
using flowgraph.nodes.saga.battle.events;
using flowgraph.nodes.saga.music;
using flowgraph.nodes.saga.scene;
using flowgraph.nodes.saga.ui;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class UiFlowNodeTests : EngineTest {
		/// <summary>
		/// The panel starts inactive, so an active one after a Sync proves that a node opened it;
		/// both the GameObject name and popUpId are set to id.
		/// </summary>
		static T NewPanel<T>(string id) where T : PanelPopUpHelper {
			T panel = new GameObject(id).AddComponent<T>();
			panel.popUpId = id;
			panel.gameObject.SetActive(false);
			return panel;
		}

		[Fact]
		public void J25_DialogShowsItsPanelAndRoutesTheResult() {
			PanelPopUpHelper panel = NewPanel<PanelPopUpHelper>("quit");
			Flowgraph graph = TestGraph.New();
			Dialog dialog = graph.AddNode(new Dialog { popUpId = "quit" });
			IfDialogResult isOk = graph.AddNode(new IfDialogResult { checkResult = DialogResult.Ok });
			// OnResult triggers the IfDialogResult, and the dialog's result output feeds the value
			// it compares with Ok.
			graph.Link(dialog, "OnResult", isOk, "Sync");
			graph.Link(dialog, "result", isOk, "result");
			Probe opened = graph.Watch(dialog, "OnOpenned");
			Probe closed = graph.Watch(dialog, "OnClosed");
			Probe ok = graph.Watch(isOk, "OnTrue");
			Probe notOk = graph.Watch(isOk, "OnFalse");

			dialog.Sync();
			Assert.True(panel.gameObject.activeSelf);
			// The Ok result closes the panel and fires OnResult once. The panel is then shown
			// again and given Cancel, and the single counts show the dialog no longer reacts after
			// its first result.
			panel.setResult(DialogResult.Ok);
			panel.show();
			panel.setResult(DialogResult.Cancel);

			Assert.False(panel.gameObject.activeSelf);
			Assert.Single(opened.seen);
			Assert.Single(closed.seen);
			Assert.Single(ok.seen);
			Assert.Empty(notOk.seen);
			Assert.Equal("Dialog [quit]", dialog.Title);
		}

		[Fact]
		public void J25_DialogWithoutItsPanelStopsTheFlow() {
			Flowgraph graph = TestGraph.New();
			Dialog dialog = graph.AddNode(new Dialog { popUpId = "none" });
			Probe[] outputs = { graph.Watch(dialog, "OnOpenned"), graph.Watch(dialog, "OnClosed"), graph.Watch(dialog, "OnResult") };
			dialog.Sync();
			// With no panel for its id, the node stops running at once and fires none of its
			// outputs.
			Assert.False(dialog.isRunning);
			Assert.All(outputs, output => Assert.Empty(output.seen));
		}

		[Fact]
		public void J25_NetworkErrorDialogRetriesOnOkAndRestartsOnCancel() {
			UIPanelNetworkError panel = NewPanel<UIPanelNetworkError>("popUpNetworkError");
			Flowgraph graph = TestGraph.New();
			DialogConnection connection = graph.AddNode(new DialogConnection());
			Probe retry = graph.Watch(connection, "OnRetry");
			Probe restart = graph.Watch(connection, "OnRestart");

			connection.Sync();
			Assert.True(panel.gameObject.activeSelf);
			// Ok fires OnRetry. A second Sync reopens the panel and Cancel fires OnRestart. The
			// later Ok on the closed panel adds no second retry.
			panel.setResult(DialogResult.Ok);
			connection.Sync();
			panel.setResult(DialogResult.Cancel);
			panel.setResult(DialogResult.Ok);

			Assert.False(panel.gameObject.activeSelf);
			Assert.Single(retry.seen);
			Assert.Single(restart.seen);
		}

		[Fact]
		public void J25_PanelOpensOnTheNextFrameAndReportsItsCloseAndCloseDialogHidesIt() {
			PanelPopUpHelper first = NewPanel<PanelPopUpHelper>("shop");
			PanelPopUpHelper second = NewPanel<PanelPopUpHelper>("shop");
			Flowgraph graph = TestGraph.New();
			Panel open = graph.AddNode(new Panel { popUpId = "shop" });
			CloseDialog close = graph.AddNode(new CloseDialog { popUpId = "shop" });
			Probe opened = graph.Watch(open, "OnOpenned");
			Probe panelClosed = graph.Watch(open, "OnClosed", open, "result");
			Probe closed = graph.Watch(close, "Sync");

			open.Sync();
			// Both panels that share the id are activated by the same Sync, but OnOpenned waits
			// for the next engine step.
			Assert.True(first.gameObject.activeSelf && second.gameObject.activeSelf);
			Assert.Empty(opened.seen);
			EngineLoop.Step(0.1f);
			Assert.Single(opened.seen);
			// Closing the first panel with Cancel fires the Panel node's OnClosed with that
			// result. CloseDialog then hides both panels, the second one included, and passes Sync
			// on once.
			first.setResult(DialogResult.Cancel);
			close.Sync();

			Assert.False(first.gameObject.activeSelf || second.gameObject.activeSelf);
			Assert.Equal(new object[] { DialogResult.Cancel }, panelClosed.seen);
			Assert.Single(closed.seen);
		}

		[Fact]
		public void J25_LoadPanelProgressThenSceneReadyHidesIt() {
			GameObject loader = new GameObject("loader");
			UILoadPanel panel = loader.AddComponent<UILoadPanel>();
			panel.progressBar = loader.AddComponent<UIProgressBar>();
			new GameObject("scene").AddComponent<IScene>();
			Flowgraph graph = TestGraph.New();
			SetUILoadPanelProgress progress = graph.AddNode(new SetUILoadPanelProgress { ratio = 0.4f });
			SetReady ready = graph.AddNode(new SetReady());
			HideLoadPanel hide = graph.AddNode(new HideLoadPanel());
			HideLoader hideLoader = graph.AddNode(new HideLoader());
			// Sync chains through progress, ready, hide panel and hide loader, and the probe
			// counts how often the chain reaches its end.
			graph.Link(progress, "Sync", ready, "Sync");
			graph.Link(ready, "Sync", hide, "Sync");
			graph.Link(hide, "Sync", hideLoader, "Sync");
			Probe done = graph.Watch(hideLoader, "Sync");

			progress.Sync();
			Assert.Equal(0.4f, panel.progressBar.value);
			Assert.False(loader.activeSelf);

			// With the loader destroyed, the same chain still runs to the end, which gives the
			// probe its second entry.
			Object.Destroy(loader);
			EngineLoop.Step(0.1f);
			progress.Sync();
			Assert.Equal(2, done.seen.Count);
		}

		[Fact]
		public void J26_FadeScreenFadesTheOverlayAndFinishes() {
			// The fade node keeps its default faderName and finds this overlay. The node given
			// "none" finds nothing and reports OnFinished once, without fading.
			GameObject overlay = new GameObject("Image-Overlay-Scene");
			SpriteRenderer sprite = overlay.AddComponent<SpriteRenderer>();
			overlay.AddComponent<FadeScreenAnimation>();
			Flowgraph graph = TestGraph.New();
			FadeScreen fade = graph.AddNode(new FadeScreen { from = 0f, to = 1f, time = 1f });
			FadeScreen missing = graph.AddNode(new FadeScreen { faderName = "none" });
			Probe finished = graph.Watch(fade, "OnFinished");
			Probe missingFinished = graph.Watch(missing, "OnFinished");

			fade.Sync();
			missing.Sync();
			EngineLoop.Step(0.5f);
			// Halfway through the 1 s fade the alpha is 0.5. A second Sync after the first fade
			// ends starts a new fade, and finishing both gives two OnFinished.
			Assert.Equal(0.5f, sprite.color.a);
			EngineLoop.Step(0.5f);
			fade.Sync();
			EngineLoop.Step(1f);

			Assert.Equal(1f, sprite.color.a);
			Assert.Equal(2, finished.seen.Count);
			Assert.Single(missingFinished.seen);
		}

		[Fact]
		public void J26_MuteSetsBothChannelsAndUnMuteRestoresTheSettings() {
			Flowgraph graph = TestGraph.New();
			MuteMusic mute = graph.AddNode(new MuteMusic { music = false, sfx = true });
			UnMuteMusic unmute = graph.AddNode(new UnMuteMusic { music = false });
			// The stored sfx setting is false before UnMuteMusic runs and is set to true only
			// afterwards.
			PlayerInfo.sharedInstance.settings.sfxOn = false;

			mute.Sync();
			Assert.False(BackgroundMusic.musicEnabled);
			Assert.True(BackgroundMusic.sfxEnabled);
			// UnMuteMusic takes sfx from the stored setting at the time of its Sync, so the later
			// change leaves sfxEnabled false; with music set to false, music stays disabled.
			unmute.Sync();
			PlayerInfo.sharedInstance.settings.sfxOn = true;

			Assert.False(BackgroundMusic.musicEnabled);
			Assert.False(BackgroundMusic.sfxEnabled);
		}

		[Fact]
		public void J12_LobbyHooksAddAndRemovePlayersOnTheMatchmakingPanel() {
			Flowgraph graph = TestGraph.New();
			StringMy name = graph.AddNode(new StringMy { value = "ann" });
			StringMy id = graph.AddNode(new StringMy { value = "p-7" });
			Number level = graph.AddNode(new Number { value = 12 });
			SendUserJoinedLobby joined = graph.AddNode(new SendUserJoinedLobby());
			SendUserLeftLobby left = graph.AddNode(new SendUserLeftLobby());
			graph.Link(name, "Value", joined, "userName");
			graph.Link(id, "Value", joined, "playerId");
			graph.Link(level, "Value", joined, "playerLevel");
			graph.Link(name, "Value", left, "userName");
			Probe next = graph.Watch(joined, "Sync");

			// Without a matching panel the node prints one error line yet still passes Sync on,
			// and the probe counts that call too.
			string[] lines = TestGraph.Output(joined.Sync);
			Assert.Equal(new[] { "Error: Panel not found" }, lines);
			UIPanelMatchMaking panel = NewPanel<UIPanelMatchMaking>("popUpMatchMaking");
			joined.Sync();
			UIPanelMatchMaking.PlayerEntry entry = Assert.Single(panel.players);
			// The entry carries the linked id, name and level, with no avatar URL.
			Assert.Equal(new object[] { "p-7", "ann", null, 12 }, new object[] { entry.id, entry.name, entry.avatarUrl, entry.level });
			// The leave node is linked only to the user name, and its Sync empties the panel's
			// list.
			left.Sync();

			Assert.Empty(panel.players);
			Assert.Equal(2, next.seen.Count);
		}
	}
}
