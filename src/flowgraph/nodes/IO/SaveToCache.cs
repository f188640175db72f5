using flowgraph;
using InitializationPhasing;
using Saga;
using System;
using UnityEngine;
using flowgraph.variables;

namespace flowgraph.nodes.IO {
    /// <summary>
    /// Node that stores "Data" in the cache table named tableName, then fires Sync.
    /// </summary>
    [Serializable, FlowgraphInput("Data", AnchorType.Other), FlowgraphOutput("Sync", AnchorType.Default), FlowgraphInput("Sync", AnchorType.Default)]
    public class SaveToCache : Node {

		public string tableName = string.Empty;
		public void Sync() {
			object resultToSave = this.getInputValue("Data", null);
			Cache.sharedInstance.setTableWithName(tableName, resultToSave);
			this.SyncVia("Sync");
		}
	}
}
