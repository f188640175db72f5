/*
 * Graph node that, on Sync, reads stats_sheet.csv with the binary flag set and then fires
 * OnSuccess; the text read is not put on any output.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using System;
using UnityEngine;

namespace flowgraph.nodes.IO {
    [Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphOutput("OnFailed", AnchorType.Event)]
    public class ReadLocalBalance : Node {
        public void Sync() {
            bool binaryFormat = true;
            UnityFile.ReadFile("stats_sheet.csv", binaryFormat);
            this.SyncVia("OnSuccess");
        }
    }
}
