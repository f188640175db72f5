/*
 * Exercises the general-purpose flowgraph nodes one family at a time: While loops and Stop, value
 * and text nodes, timers, keyboard and host-event listeners, finding, spawning and destroying
 * objects, sprite colouring and fading, and file saving and reading. Each test wires nodes with
 * Link, observes outputs through Watch probes and fires a start node with Sync. Where a node works
 * across frames, the test advances time with EngineLoop.Step. State outside the graph, such as
 * GameObjects, the timer registry or files in a fresh data folder, is checked directly.
 */
using System;
using System.IO;
using flowgraph;
using flowgraph.nodes.common;
using flowgraph.nodes.console;
using flowgraph.nodes.data;
using flowgraph.nodes.input;
using flowgraph.nodes.IO;
using flowgraph.nodes.logic;
using flowgraph.nodes.text;
using flowgraph.nodes.timer;
using flowgraph.nodes.unity;
using flowgraph.nodes.unity.sprites;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class GenericNodeTests : EngineTest {
		[Fact]
		public void J1_WhileStepsThroughAnArrayOneFrameAtATimeAndBranches() {
			Flowgraph graph = TestGraph.New();
			Data array = graph.AddNode(new Data { value = new[] { 3, 5, 7 } });
			While loop = graph.AddNode(new While());
			Number five = graph.AddNode(new Number { value = 5 });
			IfElse isFive = graph.AddNode(new IfElse { operation = IfElse.Operation.Equal });
			// The A input is given the Integer anchor type so the equality test treats the loop's
			// Item as an integer.
			isFive.getInput("A").anchorType = AnchorType.Integer;
			WaitOneFrame wait = graph.AddNode(new WaitOneFrame());
			graph.Link(array, "Value", loop, "Array");
			graph.Link(loop, "OnStep", isFive, "Sync");
			graph.Link(loop, "Item", isFive, "A");
			graph.Link(five, "Value", isFive, "B");
			// Each step both branches on the item and starts a one-frame wait whose Sync advances
			// the loop, so the array is walked one element per frame.
			graph.Link(loop, "OnStep", wait, "Sync");
			graph.Link(wait, "Sync", loop, "Increment");
			Probe match = graph.Watch(isFive, "OnTrue", loop, "Index");
			Probe other = graph.Watch(isFive, "Else", loop, "Item");
			Probe finished = graph.Watch(loop, "OnFinished", loop, "Length");

			// Sync runs the first step at once and item 3 goes to Else. The next two steps give
			// item 5 at index 1, then item 7. The third step runs past the end, firing OnFinished
			// with length 3 and logging nothing.
			loop.Sync();
			Assert.Equal(new object[] { 3 }, other.seen);
			EngineLoop.Step(0.1f);
			EngineLoop.Step(0.1f);
			Assert.Empty(TestGraph.Output(() => EngineLoop.Step(0.1f)));

			Assert.Equal(new object[] { 1 }, match.seen);
			Assert.Equal(new object[] { 3, 7 }, other.seen);
			Assert.Equal(new object[] { 3 }, finished.seen);
			Assert.False(loop.isRunning);

			// Linking OnStep straight to Increment walks the whole array within this one Sync call
			// and finishes once.
			While direct = graph.AddNode(new While());
			graph.Link(array, "Value", direct, "Array");
			Probe steps = graph.Watch(direct, "OnStep", direct, "Item");
			graph.Link(direct, "OnStep", direct, "Increment");
			Probe done = graph.Watch(direct, "OnFinished");
			direct.Sync();
			Assert.Equal(new object[] { 3, 5, 7 }, steps.seen);
			Assert.Single(done.seen);
		}

		[Fact]
		public void J1_StopEndsARunningLoopOnce() {
			Flowgraph graph = TestGraph.New();
			Data array = graph.AddNode(new Data { value = new[] { "sword", "shield", "potion" } });
			While loop = graph.AddNode(new While());
			WaitOneFrame wait = graph.AddNode(new WaitOneFrame());
			Stop stop = graph.AddNode(new Stop { nodeToGo = loop });
			graph.Link(array, "Value", loop, "Array");
			graph.Link(loop, "OnStep", wait, "Sync");
			graph.Link(wait, "Sync", loop, "Increment");
			Probe items = graph.Watch(loop, "OnStep", loop, "Item");
			Probe finished = graph.Watch(loop, "OnFinished");
			Probe stopped = graph.Watch(stop, "Sync");

			// The loop emits its first item and is then stopped; although the pending wait still
			// fires Increment, no further item appears and OnFinished fires exactly once.
			loop.Sync();
			stop.Sync();
			EngineLoop.Step(0.1f);
			EngineLoop.Step(0.1f);

			Assert.Equal(new object[] { "sword" }, items.seen);
			Assert.Single(finished.seen);
			Assert.Single(stopped.seen);
		}

		[Fact]
		public void J2_ValueNodesFeedTheirValuesToOtherNodes() {
			Flowgraph graph = TestGraph.New();
			Vector3My vector = graph.AddNode(new Vector3My { value = new Vector3(1, 2, 3) });
			Number number = graph.AddNode(new Number { value = 7 });
			BoolMy flag = graph.AddNode(new BoolMy { value = true });
			StringMy text = graph.AddNode(new StringMy { value = "hi" });
			Format format = graph.AddNode(new Format { format = "{0}|{1}|{2}|{3}" });
			graph.Link(vector, "Y", format, "0");
			graph.Link(number, "Value", format, "1");
			graph.Link(flag, "Value", format, "2");
			graph.Link(text, "Value", format, "3");

			format.Sync();

			// The vector's Y, the number, the bool and the string fill the four placeholders, with
			// the bool printed as True.
			Assert.Equal("2|7|True|hi", format.getValue("Value"));
			Assert.Equal(new Vector3(1, 2, 3), vector.getValue("Value"));
			// Setting a StringMy value to an integer leaves it null rather than converting it.
			text.setValue("Value", 5);
			Assert.Null(text.value);
		}

		[Fact]
		public void J3_FormatFillsPlaceholdersAndLogWritesTheLine() {
			Flowgraph graph = TestGraph.New();
			Float price = graph.AddNode(new Float { value = 1.5f });
			flowgraph.nodes.common.ToString asText = graph.AddNode(new flowgraph.nodes.common.ToString());
			Format format = graph.AddNode(new Format { format = "costs {0}{1} {9}" });
			ConsoleLog log = graph.AddNode(new ConsoleLog());
			graph.Link(price, "Value", asText, "data");
			graph.Link(asText, "Sync", format, "Sync");
			graph.Link(asText, "result", format, "0");
			graph.Link(format, "Sync", log, "Sync");
			graph.Link(format, "Value", log, "text");

			string[] lines = TestGraph.Output(asText.Sync);

			// {0} gets the float's text, the unlinked {1} becomes empty, and {9} is left as
			// written.
			Assert.Equal(new[] { "costs 1.5 {9}" }, lines);
		}

		[Fact]
		public void J3_ToStringOfAnUnlinkedValueIsEmpty() {
			flowgraph.nodes.common.ToString asText = TestGraph.New().AddNode(new flowgraph.nodes.common.ToString());
			asText.Sync();
			// With nothing linked to data, result is the empty string, not null.
			Assert.Equal(string.Empty, asText.getValue("result"));
		}

		[Fact]
		public void J4_TimersStartPauseAndStopByTag() {
			Flowgraph graph = TestGraph.New();
			StartTimer start = graph.AddNode(new StartTimer { timerTag = "race" });
			PauseTimer pause = graph.AddNode(new PauseTimer { timerTag = "race" });
			UnpauseTimer unpause = graph.AddNode(new UnpauseTimer { timerTag = "race" });
			StopTimer stop = graph.AddNode(new StopTimer { timerTag = "race" });
			graph.Link(start, "Sync", pause, "Sync");
			Probe success = graph.Watch(stop, "OnSuccess", stop, "Seconds");
			Probe failed = graph.Watch(stop, "OnFailed", stop, "Seconds");

			start.Sync();
			StartTimer.Timer timer = StartTimer.getTimer("race");
			// Moving the start 10 seconds and the pause start 4 seconds into the past makes
			// unpausing count 4 paused seconds, so the stop reports 10 - 4 = 6.
			timer.startTime -= TimeSpan.FromSeconds(10);
			timer.startTimePause -= TimeSpan.FromSeconds(4);
			unpause.Sync();
			Assert.False(timer.isPaused);
			stop.Sync();
			// A second stop on the same tag fires OnFailed with -1 seconds.
			stop.Sync();

			Assert.Equal(new object[] { 6 }, success.seen);
			Assert.Equal(new object[] { -1 }, failed.seen);
		}

		[Fact]
		public void J4_PausedTimeIsLeftOutOfTheDuration() {
			StartTimer.Timer timer = StartTimer.CreateTimer("paused");
			timer.startTime = DateTime.Now.AddSeconds(-10);
			timer.isPaused = true;
			timer.startTimePause = DateTime.Now.AddSeconds(-4);

			// While still paused, the ongoing 4 seconds of pause are left out, giving 10 - 4 = 6;
			// rounding absorbs the milliseconds between setting and reading the times.
			TimeSpan duration;
			Assert.True(StartTimer.getTimerDuration("paused", out duration));
			Assert.Equal(6, Math.Round(duration.TotalSeconds));
			// Unpausing moves the 4 paused seconds into durationPaused.
			StartTimer.pauseTimer("paused", false);
			Assert.Equal(4, Math.Round(timer.durationPaused.TotalSeconds));
		}

		[Fact]
		public void J5_KeyboardFiresOnKeyDownAndUpOnceTheGraphStarted() {
			Flowgraph graph = TestGraph.New();
			Keyboard keyboard = graph.AddNode(new Keyboard { Key = KeyCode.W });
			Probe down = graph.Watch(keyboard, "OnKeyDown");
			Probe up = graph.Watch(keyboard, "OnKeyUp");

			// The first step starts the graph; pressing the unrelated S key adds nothing, so only
			// one down and one up are seen for W.
			EngineLoop.Step(0.1f);
			EngineLoop.PressKey(KeyCode.W);
			EngineLoop.Step(0.1f);
			EngineLoop.PressKey(KeyCode.S);
			EngineLoop.Step(0.1f);
			EngineLoop.ReleaseKey(KeyCode.W);
			EngineLoop.Step(0.1f);

			Assert.Single(down.seen);
			Assert.Single(up.seen);
		}

		[Fact]
		public void J6_ComponentListenerTurnsHostEventsIntoOutputs() {
			Flowgraph graph = TestGraph.New();
			ComponentListener listener = graph.AddNode(new ComponentListener());
			Template other = graph.AddNode(new Template());
			other.tempOutputs.Add("OnPause");
			other.tempOutputTypes.Add(AnchorType.Default);
			Probe[] probes = new Probe[6];
			string[] events = { "OnDisable", "OnEnable", "OnPause", "OnResume", "OnQuit" };
			for (int i = 0; i < events.Length; i++) probes[i] = graph.Watch(listener, events[i]);
			probes[5] = graph.Watch(other, "OnPause");

			// After the graph has started, each host event reaches the listener exactly once,
			// while the Template's own output named OnPause never fires.
			EngineLoop.Step(0.1f);
			graph.gameObject.SetActive(false);
			graph.gameObject.SetActive(true);
			EngineLoop.Pause(true);
			EngineLoop.Pause(false);
			EngineLoop.Quit();

			for (int i = 0; i < events.Length; i++) Assert.Single(probes[i].seen);
			Assert.Empty(probes[5].seen);
			Assert.True(listener.isRunning);
		}

		[Fact]
		public void J7_FindObjectsThenDeactivateAndDestroyThem() {
			GameObject target = new GameObject("J7 target") { tag = "J7" };
			Flowgraph graph = TestGraph.New();
			FindObjectWithName byName = graph.AddNode(new FindObjectWithName { Name = "J7 target" });
			SetActive hide = graph.AddNode(new SetActive { Active = false });
			FindObjectWithTag byTag = graph.AddNode(new FindObjectWithTag { Tag = "J7" });
			DestroyObject destroy = graph.AddNode(new DestroyObject { TimeToWait = 0.5f });
			// byName's Object output feeds both SetActive and DestroyObject, so destroy later acts
			// on the same target.
			graph.Link(byName, "On Found", hide, "Sync");
			graph.Link(byName, "Object", hide, "Object");
			graph.Link(byName, "Object", destroy, "Object");
			graph.Link(hide, "Sync", byTag, "Sync");
			Probe found = graph.Watch(byTag, "On Found");
			Probe notFound = graph.Watch(byTag, "On not Found");

			byName.Sync();
			Assert.False(target.activeSelf);
			// Once hidden, the object is not found by its tag, so the tag search takes its
			// not-found branch.
			Assert.Single(notFound.seen);
			Assert.Empty(found.seen);

			destroy.Sync();
			// With TimeToWait 0.5 the object survives the first 0.25 second step and is gone after
			// the second; a destroyed object converts to false.
			EngineLoop.Step(0.25f);
			Assert.True(target);
			EngineLoop.Step(0.25f);
			Assert.False(target);
		}

		[Fact]
		public void J7_SetActiveStopsWhenItGetsNoGameObject() {
			Flowgraph graph = TestGraph.New();
			SetActive show = graph.AddNode(new SetActive());
			SpawnObject spawn = graph.AddNode(new SpawnObject());
			graph.Link(show, "Sync", spawn, "Sync");
			Probe next = graph.Watch(show, "Sync");

			// With no GameObject given, SetActive does not fire its Sync output, so the linked
			// spawn never runs.
			show.Sync();

			Assert.Empty(next.seen);
		}

		[Fact]
		public void J7_SpawnObjectGivesACopyOfThePrefabPutUnderItsPath() {
			GameObject prefab = new GameObject("J7 chest");
			prefab.AddComponent<SpriteRenderer>().color = Color.red;
			EngineLoop.PutPrefab("props/chest", prefab);
			Flowgraph graph = TestGraph.New();
			StringMy path = graph.AddNode(new StringMy { value = "props/chest" });
			SpawnObject spawn = graph.AddNode(new SpawnObject());
			graph.Link(path, "Value", spawn, "Prefab");
			Probe spawned = graph.Watch(spawn, "OnSpawned", spawn, "Object");

			spawn.Sync();

			// The spawned object is a separate copy that keeps the prefab's red renderer colour.
			GameObject copy = (GameObject)Assert.Single(spawned.seen);
			Assert.NotSame(prefab, copy);
			Assert.Equal(Color.red, copy.GetComponent<SpriteRenderer>().color);
		}

		[Fact]
		public void J8_FadeBlendsTheSpriteColourOverTime() {
			GameObject sprite = new GameObject("J8 sprite");
			SpriteRenderer renderer = sprite.AddComponent<SpriteRenderer>();
			Flowgraph graph = TestGraph.New();
			Prefab target = graph.AddNode(new Prefab { value = sprite });
			SetColor setColor = graph.AddNode(new SetColor { color = new Color(1, 0, 0) });
			Fade fade = graph.AddNode(new Fade { startColor = new Color(0, 0, 0, 1), endColor = new Color(1, 1, 1, 0), Time = 2f });
			graph.Link(target, "Value", setColor, "SpriteRenderer");
			graph.Link(target, "Value", fade, "SpriteRenderer");
			graph.Link(setColor, "Sync", fade, "Sync");
			Probe finished = graph.Watch(fade, "OnFinished");

			// Fade starts within the same call, so red is replaced at once by the start colour.
			// After 0.5 of 2 seconds the blend is a quarter of the way: (0,0,0,1) + 0.25 ×
			// ((1,1,1,0) − (0,0,0,1)) = (0.25,0.25,0.25,0.75).
			setColor.Sync();
			Assert.Equal(new Color(0, 0, 0, 1), renderer.color);
			EngineLoop.Step(0.5f);
			Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.75f), renderer.color);
			// Stepping past the end leaves exactly the end colour, fires OnFinished once and stops
			// the node.
			EngineLoop.Step(2f);

			Assert.Equal(new Color(1, 1, 1, 0), renderer.color);
			Assert.Single(finished.seen);
			Assert.False(fade.isRunning);
		}

		[Fact]
		public void J8_SpriteNodesWithoutARendererGoOnAtOnce() {
			Flowgraph graph = TestGraph.New();
			Prefab bare = graph.AddNode(new Prefab { value = new GameObject("J8 bare") });
			SetColor setColor = graph.AddNode(new SetColor());
			Fade fade = graph.AddNode(new Fade { Time = 1f });
			graph.Link(bare, "Value", setColor, "SpriteRenderer");
			graph.Link(bare, "Value", fade, "SpriteRenderer");
			graph.Link(setColor, "Sync", fade, "Sync");
			Probe finished = graph.Watch(fade, "OnFinished");

			// Only SetColor logs the missing renderer; Fade finishes within the same Sync, with no
			// step.
			string[] lines = TestGraph.Output(setColor.Sync);

			Assert.Equal(new[] { "Warning: Node SetColor didn't find your renderer!" }, lines);
			Assert.Single(finished.seen);
		}

		[Fact]
		public void J9_SaveFileThenReadFileGivesTheTextBack() {
			TestGraph.InNewDataFolder(folder => {
				Flowgraph graph = TestGraph.New();
				StringMy text = graph.AddNode(new StringMy { value = "saved line" });
				SaveFile save = graph.AddNode(new SaveFile { fileName = "note.txt" });
				ReadFile read = graph.AddNode(new ReadFile { fileName = "note.txt" });
				ReadFile missing = graph.AddNode(new ReadFile { fileName = "none.txt" });
				graph.Link(text, "Value", save, "Text");
				graph.Link(save, "OnSuccess", read, "Sync");
				graph.Link(read, "OnSuccess", missing, "Sync");
				// The probe fires on the missing file's OnSuccess but reads the first read's text,
				// so it sees what was saved.
				Probe done = graph.Watch(missing, "OnSuccess", read, "Text");

				save.Sync();

				Assert.Equal(new object[] { "saved line" }, done.seen);
				// A missing file still fires OnSuccess, with a null Text.
				Assert.Null(missing.getValue("Text"));
				Assert.Equal("saved line", File.ReadAllText(Path.Combine(folder, "note.txt")));
			});
		}
	}
}
