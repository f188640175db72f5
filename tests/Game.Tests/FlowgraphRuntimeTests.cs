using flowgraph;
using flowgraph.nodes.common;
using flowgraph.nodes.data;
using flowgraph.nodes.input;
using flowgraph.nodes.IO;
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
			graph.Link(first, "Value", format, "0");
			graph.Link(second, "Value", format, "0");
			second.value = 3;

			format.Sync();

			Assert.Equal("3", format.getValue("Value"));
			Assert.Empty(first.getOutputByTitle("Value").links);
			Assert.True(format.hasInput("0"));
			Assert.False(format.hasInput("1"));
			Assert.Equal(-4, format.getInputInt("1", -4));
		}

		[Fact]
		public void GraphProgressIsTheHighestNodeProgress() {
			Flowgraph graph = TestGraph.New();
			Data array = graph.AddNode(new Data { value = new object[] { "a", "b", "c", "d" } });
			While loop = graph.AddNode(new While());
			graph.AddNode(new Keyboard());
			graph.Link(array, "Value", loop, "Array");
			Assert.Equal(float.NegativeInfinity, graph.GetProgress());

			loop.Sync();

			Assert.Equal(0.25f, graph.GetProgress());
			Assert.True(graph.isRunning);
		}

		[Fact]
		public void TitleIsTheInstanceTitleElseTheListedNameElseTheClassName() {
			Assert.Equal("While", new While().Title);
			Assert.Equal("SaveFile", new SaveFile().Title);
			Assert.Equal("mine", new Template { title = "mine" }.Title);
		}
	}
}
