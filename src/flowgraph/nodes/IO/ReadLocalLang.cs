/*
 * Graph node whose Sync handler passes control straight on through its OnSuccess output, with no
 * file access of its own.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using System;
using UnityEngine;

namespace flowgraph.nodes.IO {
    [Serializable, FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default)]
    public class ReadLocalLang : Node {
        public void Sync() {
            this.SyncVia("OnSuccess");
        }
    }
}
