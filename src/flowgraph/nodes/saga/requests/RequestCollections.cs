/*
 * Graph node that lists the collections of the App42 game_db storage. start clears finished and
 * response and sends the query with the node as callback, and the callbacks set those two fields.
 * update polls them every frame; it logs each returned document, outputs the document list as
 * collections and fires OnFinished, or fires OnFailed when no response arrived.
 */
using flowgraph;
using InitializationPhasing;
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using Saga;
using flowgraph.variables;

namespace flowgraph.nodes.saga.requests {
    [Serializable, FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphOutput("OnFinished", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("collections", AnchorType.Array)]
	public class RequestCollections : Node, App42CallBack {
		public RequestCollections() {

		}
		public void Sync() {
			this.start();
		}
		public override void start () {
			base.start ();

			this.finished = false;
			this.response = null;
			Cloud.storageService.FindAllCollections("game_db", this);
		}
		public override void update (float dt) {
			base.update (dt);
			// Nothing happens until a callback has set finished; a failed query leaves response
			// null, which selects OnFailed.
			if(this.isRunning && this.finished) {
				if(this.response != null) {
					Storage collection = (Storage)this.response;
					Debug.LogFormat("REQUEST COLLECTIONS: {0}", collection.GetCollectionName());
					foreach(Storage.JSONDocument document in collection.jsonDocList) {
						Debug.LogFormat("DOCUMENT: {0} CREATED: {1} UPDATES: {2}", document.jsonDoc, document.GetCreatedAt(), document.GetUpdatedAt());
					}
					// The output is set before the event fires, so the next node can read it.
					this.setValue("collections", collection.GetJsonDocList());
					this.end();
					this.SyncVia("OnFinished");
				} else {
					this.end();
					this.SyncVia("OnFailed");
				}
			}
		}

		// The App42 callback protocol requires OnException and OnSuccess methods.
		// They are called from an App42 thread.
		public void OnException(Exception ex) {
			this.finished = true;
			this.response = null;
		}
		public void OnSuccess(object aresponse) {
			this.finished = true;
			this.response = aresponse;
		}
		private bool finished;
		private object response;
	}
}
