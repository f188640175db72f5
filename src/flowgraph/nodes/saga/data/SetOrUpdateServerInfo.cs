/*
 * Graph node that copies a ServerInfo from its serverInfo input into PlayerInfo's client info.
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
	[Serializable, FlowgraphNode("SetOrUpdateServerInfo"), FlowgraphOutput("Sync", AnchorType.Default), FlowgraphInput("serverInfo", AnchorType.Other), FlowgraphInput("Sync", AnchorType.Default)]
	public class SetOrUpdateServerInfo : Node {
		public void Sync() {

            // A missing input, or one of another type, gives null and is only logged.
            ServerInfo serverInfo = this.getInputValue("serverInfo", null) as ServerInfo;
            if (serverInfo != null) {
                // Update clientInfo with serverInfo given.
                PlayerInfo.sharedInstance.clientInfo.setServerInfo(serverInfo);
            } else {
                GameConsole.LogError("Server Info is NULL!");
            }

			// Sync fires whether or not the client info was updated.
			this.SyncVia("Sync");
		}
	}
}
