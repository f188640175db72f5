/*
 * Graph node that stores its playerId string input as PlayerInfo's player id, saves PlayerInfo,
 * and fires Sync.
 */
using flowgraph;
using flowgraph.variables;
using InitializationPhasing;
using Saga;
using Saga.Security;
using Star.Rework;
using System;
using UnityEngine;

namespace flowgraph.nodes.saga.data {
    [Serializable, FlowgraphOutput("Sync", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("playerId", AnchorType.String)]
	public class SetPlayerId : Node {
		public void Sync() {

            PlayerInfo.sharedInstance.playerId = this.getInputString("playerId", null);
            // The value is saved before control moves on.
            PlayerInfo.sharedInstance.Save();

			this.SyncVia("Sync");
		}
	}
}
