/*
 * Graph node whose Sync handler passes control straight on through its OnSuccess output without
 * saving anything itself.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using System;
using UnityEngine;

namespace flowgraph.nodes.IO {
    [Serializable, FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default)]
    public class SaveLocalLang : Node {
        public void Sync() {
            this.SyncVia("OnSuccess");
        }
    }
}
