using flowgraph;
using InitializationPhasing;
using Saga;
using System;
using UnityEngine;
using flowgraph.variables;

namespace flowgraph.nodes.IO {
    /// <summary>
    /// Node that reads "Data" and fires "OnSuccess", a name not among its declared outputs; nothing
    /// is cached.
    /// </summary>
    [Serializable, FlowgraphInput("Data", AnchorType.Other), FlowgraphOutput("Sync", AnchorType.Default), FlowgraphInput("Sync", AnchorType.Default)]
    public class SaveToCache : Node {

		public string tableName = string.Empty;
		public void Sync() {
			object resultToSave = this.getInputValue("Data", null);
			this.SyncVia("OnSuccess");
		}
	}
}
