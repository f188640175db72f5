/*
 * Graph node that puts PlayerInfo's user id, as a string, on its userId output and fires
 * OnSuccess, or fires OnFailed when that string is empty.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Saga.Security;
using Star.Rework;
using System;
using UnityEngine;
using flowgraph.variables;

namespace flowgraph.nodes.saga.data {
    [Serializable, FlowgraphOutput("userId", AnchorType.Other), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default)]
    public class GetUserId : Node {
        public void Sync() {
            string userIdValue = PlayerInfo.sharedInstance.userId.ToString();
            // Only an empty string fails; any non-empty text counts as a user id.
            if(!string.IsNullOrEmpty(userIdValue)) {
                this.setValue("userId", userIdValue);
                this.SyncVia("OnSuccess");
            } else {
                this.SyncVia("OnFailed");
            }
        }
    }
}
