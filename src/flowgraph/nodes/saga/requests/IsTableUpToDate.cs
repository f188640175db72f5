/*
 * Graph node that compares the client's version of table tableName with the version in the
 * serverInfo input and branches to OnOutDated or OnUpToDate.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using flowgraph.variables;

namespace flowgraph.nodes.saga.requests {
    [Serializable, FlowgraphOutput("OnOutDated", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("serverInfo", AnchorType.Other), FlowgraphOutput("OnUpToDate", AnchorType.Event)]
	public class IsTableUpToDate : Node {

		public bool forceDirty;
		public string tableName = string.Empty;
		public void Sync() {
			flowgraph.nodes.saga.data.ServerInfo serverInfoResult = this.getInputValue("serverInfo", null) as flowgraph.nodes.saga.data.ServerInfo;
			// forceDirty skips the comparison.
			if(this.forceDirty) {
				this.SyncVia("OnOutDated");
			} else if(PlayerInfo.sharedInstance.clientInfo.getTableVersion(tableName) < serverInfoResult.getTableVersion(tableName)) {
				this.SyncVia("OnOutDated");
			} else {
				this.SyncVia("OnUpToDate");
			}
		}
	}
}
