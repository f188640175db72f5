/*
 * Graph node that logs in with the userName and userPass inputs through a RequestLogin and routes
 * the outcome to its outputs. start reads the inputs and creates the request with
 * OnRequestFinished as its callback. The callback ends the node, then treats the reply as a
 * transport failure, as a success that stores the player and user ids in PlayerInfo, or as a
 * server-side error.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using flowgraph.variables;
using flowgraph.operators;

namespace flowgraph.nodes.saga.cloud {
    [Serializable, FlowgraphOutput("error", AnchorType.String), FlowgraphOutput("userId", AnchorType.String), FlowgraphOutput("OnLoginFailed", AnchorType.Event), FlowgraphOutput("playerId", AnchorType.String), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("userName", AnchorType.String), FlowgraphInput("userPass", AnchorType.String), FlowgraphOutput("OnLoginSuccess", AnchorType.Event)]
    public class RequestLogin : Node {
        global::RequestLogin request;
        public RequestLogin() {

        }
		public void Sync() {
            this.start();
        }
        public override void start() {
			string userName = this.getInputString("userName", null);
            string userPass = this.getInputString("userPass", null);
            this.request = global::RequestLogin.New(userName, userPass, OnRequestFinished);
            base.start();
        }
        private void OnRequestFinished(SagaRequest request) {
            this.end();
            global::RequestLogin loginRequest = request as global::RequestLogin;
            if(loginRequest != null && loginRequest.Result != null) {
                // A request that was not received but still carries a result reports that result's
                // error message on the error output.
                if(request.status != SagaRequest.Status.Received) {
                    this.setValue("error", loginRequest.Result.ErrorMessage);
                    this.SyncVia("OnLoginFailed");
                } else {
                    if(string.IsNullOrEmpty(loginRequest.Result.ErrorMessage)) {
                        PlayerInfo.sharedInstance.playerId = loginRequest.Result.PlayerId;
                        PlayerInfo.sharedInstance.userId = loginRequest.Result.UserId;
                        PlayerInfo.sharedInstance.Save();
                        this.setValue("playerId", loginRequest.Result.PlayerId.ToString());
                        this.setValue("userId", loginRequest.Result.UserId);
                        this.SyncVia("OnLoginSuccess");
                    } else {
                        GameConsole.LogErrorFormat("Login error: {0}", loginRequest.Result.ErrorMessage);
                        PlayerInfo.sharedInstance.Reset();
                        SceneManager.sharedManager.changeSceneAsync(SceneIDs.Login);
                    }
                }
            } else {
                // Without a parsed result, the request's own error message is used.
                this.setValue("error", loginRequest.ErrorMessage);
                this.SyncVia("OnLoginFailed");
            }
        }
    }
}
