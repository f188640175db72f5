/*
 * Graph node that runs a RequestUpdates on Sync and fires OnSuccess if the request's status is
 * Received, OnFailed otherwise, ending the node in both cases.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;

namespace flowgraph.nodes.saga.cloud {
	[Serializable, FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("OnSuccess", AnchorType.Event)]
	public class RequestResources : Node {

		RequestUpdates request;

		public RequestResources() {

		}
		public void Sync() {
			this.start();
		}
		public override void start () {
			this.request = RequestUpdates.New(OnRequestFinished);
			base.start ();
		}
		/// <summary>
		/// Each outcome fires its event before end is called.
		/// </summary>
		private void OnRequestFinished(SagaRequest request) {
			if(request.status != SagaRequest.Status.Received) {
				this.SyncVia("OnFailed");
				this.end();
			} else {
				this.SyncVia("OnSuccess");
				this.end();
			}
		}
	}

}
