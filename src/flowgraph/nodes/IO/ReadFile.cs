/*
 * Graph node that, on Sync, reads the file named by fileName in non-binary mode, puts the text on
 * its Text output, then fires OnSuccess.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using System;
using UnityEngine;

namespace flowgraph.nodes.IO {
    [Serializable, FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphOutput("Text", AnchorType.String), FlowgraphInput("Sync", AnchorType.Default)]
	public class ReadFile : Node {
		
		public string fileName = string.Empty;
		public void Sync() {
			this.setValue("Text", UnityFile.ReadFile(fileName, false));
			this.SyncVia("OnSuccess");
		}
	}
}
