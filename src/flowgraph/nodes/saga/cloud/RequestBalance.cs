/*
 * Graph node that makes sure the stats_sheet balance data is available locally before passing
 * control on. Sync chooses between the stored file and a server fetch. start sends a Balance
 * request through the shared UnifiedRequest batcher, and the reply callback writes the file and
 * updates the table version kept in PlayerInfo's client info.
 */
using flowgraph;
using flowgraph.variables;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using AE;

namespace flowgraph.nodes.saga.cloud {
    [Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphOutput("OnFailed", AnchorType.Event)]
    public class RequestBalance : Node {

        global::RequestBalance request;

        public RequestBalance() {

        }

        public void Sync() {
            
			// Any nonzero version difference for stats_sheet, positive or negative, forces a
			// download even when a local file exists.
			if(PlayerInfo.sharedInstance.clientInfo.getTableVersionDiff("stats_sheet") != 0) {
                this.start();
            } else {

                string readData = UnityFile.ReadFile("stats_sheet.csv", true);
                // An existing but empty file counts as missing and also triggers the download.
                if(!string.IsNullOrEmpty(readData)) {
                    GameConsole.Log("Balance read from file");
                    this.SyncVia("OnSuccess");
                } else {
                    this.start();
                }
            }
        }
        /// <summary>
        /// The request keeps the downloaded sheet in the local file, marks its table current and
        /// fires OnSuccess; OnFailed when the reply has no sheet.
        /// </summary>
        public override void start() {
            base.start();
            UnifiedRequest.Instance.AppendRequest(RequestMode.Balance);
            UnifiedRequest.Instance.Send(delegate (UnifiedRequest.Output data) {
                // A reply that arrives after the node stopped running is dropped without firing
                // any output.
                if(this.isRunning) {
                    this.end();
                    string output = data.Balance;
                    if(string.IsNullOrEmpty(output)) {
                        this.SyncVia("OnFailed");
                    } else {
                        UnityFile.SaveFile("stats_sheet.csv", output, true);
                        PlayerInfo.sharedInstance.clientInfo.updateTableToServer("stats_sheet");
                        PlayerInfo.sharedInstance.Save();
                        this.SyncVia("OnSuccess");
                    }
                }
            });
        }
    }
}
