/*
 * Checks core runtime rules of the flowgraph: when a node reads its linked inputs, how an input
 * fed by several outputs behaves, and on which engine frame WaitOneFrame fires.
 */
using flowgraph;
using flowgraph.nodes.common;
using flowgraph.nodes.data;
using flowgraph.nodes.input;
using flowgraph.nodes.text;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class FlowgraphRuntimeTests : EngineTest {
		[Fact]
		public void InputsAreReadWhenTheNodeFiresFromTheLastLinkedOutput() {
			Flowgraph graph = TestGraph.New();
			Number first = graph.AddNode(new Number { value = 1 });
			Number second = graph.AddNode(new Number { value = 2 });
			Format format = graph.AddNode(new Format { format = "{0}" });
			// Both outputs link to input 0 and the later link is used; its value is read when
			// Format fires, so setting 3 after linking still shows up.
			graph.Link(first, "Value", format, "0");
			graph.Link(second, "Value", format, "0");
			second.value = 3;

			format.Sync();

			Assert.Equal("3", format.getValue("Value"));
			Assert.True(format.hasInput("0"));
			Assert.False(format.hasInput("1"));
			// Input 1 is unlinked, so getInputInt falls back to the given default.
			Assert.Equal(-4, format.getInputInt("1", -4));
		}

		[Fact]
		public void AnInputLinkedFromTwoOutputsFiresFromEach() {
			Flowgraph graph = TestGraph.New();
			Keyboard w = graph.AddNode(new Keyboard { Key = KeyCode.W });
			Keyboard s = graph.AddNode(new Keyboard { Key = KeyCode.S });
			Probe pressed = graph.Watch(w, "OnKeyDown");
			graph.Link(s, "OnKeyDown", pressed, "Sync");

			EngineLoop.Step(0.1f);
			EngineLoop.PressKey(KeyCode.W);
			EngineLoop.PressKey(KeyCode.S);
			EngineLoop.Step(0.1f);

			Assert.Equal(2, pressed.seen.Count);
		}

		[Fact]
		public void WaitOneFrameStartedDuringAFramesUpdatesFiresInTheNextFrame() {
			Flowgraph graph = TestGraph.New();
			WaitOneFrame first = graph.AddNode(new WaitOneFrame());
			WaitOneFrame second = graph.AddNode(new WaitOneFrame());
			graph.Link(first, "Sync", second, "Sync");
			Probe waited = graph.Watch(second, "Sync");

			first.Sync();
			EngineLoop.Step(0.1f);
			Assert.Empty(waited.seen);
			// The first step fires first, which starts second during that frame's updates; second
			// then waits for the following step.
			EngineLoop.Step(0.1f);

			Assert.Single(waited.seen);
		}
	}
}
