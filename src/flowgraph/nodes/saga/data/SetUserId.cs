/*
 * Graph node that stores its userId string input as PlayerInfo's user id, saves PlayerInfo, then
 * fires Sync.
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
    [Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("userId", AnchorType.String), FlowgraphOutput("Sync", AnchorType.Event)]
    public class SetUserId : Node {
        public void Sync() {
            PlayerInfo.sharedInstance.userId = this.getInputString("userId", null);
            // The save happens before Sync fires on to the next node.
            PlayerInfo.sharedInstance.Save();
            this.SyncVia("Sync");
        }
    }
}
