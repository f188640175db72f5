/*
 * Graph node that sets the client's version of table tableName to the version in its serverInfo
 * input, saves PlayerInfo, then fires Sync.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using flowgraph.variables;

namespace flowgraph.nodes.saga.requests {
    [Serializable, FlowgraphOutput("Sync", AnchorType.Default), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("serverInfo", AnchorType.Other)]
	public class MarkTableUpToDate : Node {
		public string tableName = string.Empty;
		
		public void Sync() {
			flowgraph.nodes.saga.data.ServerInfo serverInfoResult = this.getInputValue("serverInfo", null) as flowgraph.nodes.saga.data.ServerInfo; 
            
            // Sets table version to the server version.
            PlayerInfo.sharedInstance.clientInfo.setTableVersion(tableName, serverInfoResult.getTableVersion(tableName));
            // Once saved, IsTableUpToDate reports this table as up to date against the same server
            // info.
            PlayerInfo.sharedInstance.Save();

			this.SyncVia("Sync");
		}
	}
}
