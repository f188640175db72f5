/*
 * Graph node that loads the item database into Cache.sharedInstance.items, trying memory first,
 * then the items.json file, then the server. Sync picks the source from the items table version in
 * PlayerInfo's client info and from the cache size. start issues a RequestInventoryItems, and its
 * completion callback stores the result in the cache and the file and marks the table current.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;

namespace flowgraph.nodes.saga.cloud {
    [Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphOutput("Result", AnchorType.Other), FlowgraphOutput("OnFailed", AnchorType.Event)]
    public class RequestItems : Node {

        RequestInventoryItems request;

        public RequestItems() {

        }
        public void Sync() {
            // An out-of-date items table always goes to the server, even when the cache or the
            // file already holds items.
            if(!PlayerInfo.sharedInstance.clientInfo.isUpToDate("items")) {
                GameConsole.LogWarning("ITEMS VERSION DIFF " + PlayerInfo.sharedInstance.clientInfo.getTableVersionDiff("items") + " : REQUESTING...");
                this.start();
            } else if(Cache.sharedInstance.items.Count == 0) {
                string readData = Saga.UnityFile.ReadFile("items.json", false);
                if(!string.IsNullOrEmpty(readData)) {
                    Saga.Database.Entities.ItemList database = new Saga.Database.Entities.ItemList();
                    database.Parse(readData);
                    Cache.sharedInstance.items = database;
                    GameConsole.LogWarning("ITEMS LOADED FROM FILE");
                    this.SyncVia("OnSuccess");
                } else {
                    GameConsole.LogWarning("ITEMS COUNT = 0 & FILEDATA = NULL : REQUESTING...");
                    this.start();
                }

            } else {
                GameConsole.Log("ITEMS LOADED FROM CACHE" + PlayerInfo.sharedInstance.clientInfo.getTableVersionDiff("items") + " : REQUESTING...");
                this.SyncVia("OnSuccess");
            }
        }
        public override void start() {
            this.request = RequestInventoryItems.New(OnRequestFinished);
            base.start();
        }
        private void OnRequestFinished(SagaRequest request) {
            // Callbacks after the node stopped are ignored. On a received reply the cache is
            // replaced before the file is written and the version is marked, so a later Sync finds
            // the items in memory.
            if(this.isRunning) {
                if(request.status != SagaRequest.Status.Received) {
                    this.SyncVia("OnFailed");
                    this.end();
                } else {
                    Saga.Database.Entities.ItemList result = ((RequestInventoryItems)request).Result;
                    Cache.sharedInstance.items = result;
                    UnityFile.SaveFile("items.json", result.ToString(), false);
                    PlayerInfo.sharedInstance.clientInfo.updateTableToServer("items");
                    PlayerInfo.sharedInstance.Save();
                    this.SyncVia("OnSuccess");
                    this.end();
                }
            }
            
        }
    }
}
