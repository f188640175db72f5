/*
 * Graph node whose Sync starts the node and launches a nested SagaRequestUpdateUserFacebookId with
 * the userId and fbUserId inputs. That request's send looks the player up by id in the App42
 * game_db players collection, and OnPlayerResult writes the changed document back. The request's
 * finished delegate then reaches OnRequestFinished, which ends the node and picks the event from
 * the request status.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using flowgraph.variables;
using com.shephertz.app42.paas.sdk.csharp.storage;

namespace flowgraph.nodes.saga.cloud {
    /// <summary>
    /// Node that stores a Facebook user id in the cloud player document of a user id; it fires
    /// OnSuccess when the document was written, OnFailed when no player has that user id.
    /// </summary>
    [Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("fbUserId", AnchorType.String), FlowgraphInput("userId", AnchorType.String), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphOutput("OnFailed", AnchorType.Event)]
    public class RequestUpdateUserFacebookId : Node {
        public RequestUpdateUserFacebookId() {

        }
		public void Sync() {
            this.start();
            // The node keeps no reference to the request; only the finished delegate links the
            // two.
            SagaRequestUpdateUserFacebookId.New(this.getInputString("userId", null), this.getInputString("fbUserId", null), OnRequestFinished);
		}
        private void OnRequestFinished(SagaRequest request) {
            // A result arriving after the node stopped fires nothing.
            if(this.isRunning) {
                this.end();
                this.SyncVia(request.status == SagaRequest.Status.Received ? "OnSuccess" : "OnFailed");
            }
        }
        /// <summary>
        /// Request that finds the player document of the user id and writes it back whole with the
        /// Facebook id.
        /// </summary>
        public class SagaRequestUpdateUserFacebookId : SagaRequest {
            public string userId;
            public string facebookId;
            /// <summary>
            /// Handlers are attached and both ids are stored before start runs, and the request
            /// uses the Timeout option.
            /// </summary>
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
                // The lookup callback is wrapped in DbUtils.App42CallbackToDelegate, so its result
                // goes to OnPlayerResult rather than to this request's own callback methods.
                Cloud.storageService.FindDocumentByKeyValue("game_db", "players", "id", this.userId, new DbUtils.App42CallbackToDelegate(OnPlayerResult));
            }
            private void OnPlayerResult(object result) {
                Storage storage = result as Storage;
                // Any result that is not a Storage is passed to OnException, as null when it is
                // not an Exception either.
                if(storage == null) {
                    this.OnException(result as Exception);
                    return;
                }
                Saga.Database.Entities.Player player = deserializeResult<Saga.Database.Entities.Player>(storage);
                player.FacebookId = this.facebookId;
                // The update passes the request itself as callback, so the outcome of the write
                // reaches this request's own OnSuccess or OnException.
                Cloud.storageService.UpdateDocumentByDocId("game_db", "players", getDocId(storage), player.ToString(), this);
            }
        }
    }
}
