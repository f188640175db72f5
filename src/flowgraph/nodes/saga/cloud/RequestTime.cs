/*
 * Graph node that asks the App42 timer service for the current server time and records how far the
 * device clock is from it. start creates a TimeRequest with OnRequestFinished as callback. The
 * nested request sends the call, and its receive step turns the App42 Timer result into a
 * DateTime. The callback logs that time, stores the clock offset and outputs the time.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.timer;
using flowgraph.variables;

namespace flowgraph.nodes.saga.cloud {
    [Serializable, FlowgraphOutput("Time", AnchorType.Other), FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("OnSuccess", AnchorType.Event)]
    public class RequestTime : Node {
        public RequestTime() {

        }
        public void Sync() {
            this.start();
        }
        public override void start() {
            base.start();
            TimeRequest.New(OnRequestFinished);
        }
        private void OnRequestFinished(SagaRequest request) {
            // Replies after the node stopped are ignored; a failed or timed-out request has no time,
            // so nothing is stored and OnSuccess does not fire.
            if(this.isRunning) {
                this.end();
                if(request.status != SagaRequest.Status.Received) {
                    return;
                }
                DateTime serverTime = ((TimeRequest)request).Result;
                DateTime clientTime = DateTime.Now;
                GameConsole.LogFormat("SERVER TIME: {0}", serverTime.ToString("u"));
                GameConsole.LogFormat("CLIENT TIME: {0}", clientTime.ToString("u"));
                // The offset is client minus server: a client clock at 12:00:05 against a server
                // at 12:00:00 gives +5 seconds in PlayerInfo.timeDifference.
                TimeSpan diff = clientTime - serverTime;
                PlayerInfo.timeDifference = diff;
                GameConsole.LogFormat("TIME DIFFERRENCE: {0}", diff.ToString());
                this.setValue("Time", serverTime);
                this.SyncVia("OnSuccess");
            }
        }
        public class TimeRequest : SagaRequest {
            public DateTime Result;
            /// <summary>
            /// Both handlers are attached before start is called, and the request uses the Timeout
            /// option.
            /// </summary>
            public static TimeRequest New(RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
                TimeRequest request = new TimeRequest();
                if(started != null) {
                    request.OnRequestStarted += started;
                }
                if(finished != null) {
                    request.OnRequestFinished += finished;
                }
                request.options = Options.Timeout;
                request.start();
                return request;
            }
            public override void send() {
                Cloud.timerService.GetCurrentTime(this);
            }
            public override void receive() {
                // base.receive runs first; the stored result is then cast to the App42 Timer type.
                base.receive();
                this.Result = ((Timer)this.result).GetCurrentTime();
            }
        }
    }

}
