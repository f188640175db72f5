/*
 * Graph node that fetches the server info document from the game_db storage of the App42 cloud
 * service and parses it into a ServerInfo. start resets the shared state and sends the query with
 * the node itself as callback. The callbacks record the outcome in result and in the volatile
 * finished flag, and update polls that flag each frame to end the node and fire an event.
 */
using flowgraph;
using flowgraph.nodes.saga.data;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using flowgraph.variables;

namespace flowgraph.nodes.saga.cloud {
    [Serializable, FlowgraphOutput("serverInfo", AnchorType.Other), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("OnFailed", AnchorType.Event)]
	public class RequestServer : Node, App42CallBack {
		private volatile bool finished;
		private object result;
		public RequestServer() {

		}
		public void Sync() {
			this.start();
		}
		public override void start () {
			base.start ();

			this.finished = false;
			this.result = null;
            // If Cloud is not initialized, no query is sent, finished stays false and update never
            // ends the node.
            if(Cloud.IsInitialized()) {
                Cloud.storageService.FindDocumentByKeyValue("game_db", "server", "id", "serverInfoId", this);
            }
        }
		public override void update (float dt) {
			base.update (dt);
			if(this.isRunning && this.finished) {
				this.end();
				if(this.result != null) {
					Debug.Log(this.result);
					var storage = this.result as Storage;
					// Success needs a successful Storage response with at least one document; only
					// the first document is parsed, and a parse failure also falls through to
					// OnFailed.
					if(storage != null && storage.IsResponseSuccess() && storage.jsonDocList.Count > 0) {
						ServerInfo serverInfoInstance = new ServerInfo();
						if(serverInfoInstance.Parse(storage.jsonDocList[0].jsonDoc)) {
							this.setValue("serverInfo", serverInfoInstance);
							this.SyncVia("OnSuccess");
							return;
						}
					}
				}
				this.SyncVia("OnFailed");
			}
		}

		// The App42 callback protocol requires OnException and OnSuccess methods.
		// They are called from an App42 thread.
		public void OnException(Exception ex) {
            if(this.isRunning) {
                this.finished = true;
                this.result = null;
            }
		}
		public void OnSuccess(object response) {
            // The result is stored before the flag, so update never sees the flag without it.
            if(this.isRunning) {
                this.result = response;
                this.finished = true;
            }
		}
    }
}
