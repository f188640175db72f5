using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using flowgraph.variables;

namespace flowgraph.nodes.saga.cloud {
    /// <summary>
    /// Node that sends a user id and Facebook user id pair and ends when the request finishes;
    /// neither output event fires.
    /// </summary>
    [Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("fbUserId", AnchorType.String), FlowgraphInput("userId", AnchorType.String), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphOutput("OnFailed", AnchorType.Event)]
    public class RequestUpdateUserFacebookId : Node {
        public RequestUpdateUserFacebookId() {

        }
		public void Sync() {
            this.start();
            // Started after start so the node is running when the callback arrives.
            SagaRequestUpdateUserFacebookId.New(this.getInputString("userId", null), this.getInputString("fbUserId", null), OnRequestFinished);
		}
        private void OnRequestFinished(SagaRequest request) {
            if(this.isRunning) {
                this.end();
            }
        }
        /// <summary>
        /// Request that carries the two ids; send does nothing with them.
        /// </summary>
        public class SagaRequestUpdateUserFacebookId : SagaRequest {
            public string userId;
            public string facebookId;
            public static SagaRequestUpdateUserFacebookId New(string uid, string fid, RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
                SagaRequestUpdateUserFacebookId request = new SagaRequestUpdateUserFacebookId();
                if(started != null) {
                    request.OnRequestStarted += started;
                }
                if(finished != null) {
                    request.OnRequestFinished += finished;
                }
                request.facebookId = fid;
                request.userId = uid;
                request.options = Options.Timeout;
                request.start();
                return request;
            }
            public override void send() {
                
            }
        }
    }
}
