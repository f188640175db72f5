/*
 * Graph node that fetches server info through the shared UnifiedRequest batcher, records the
 * client-server clock offset, and checks the installed version against the one the server reports.
 * start appends a ServerInfo request and sends it. The reply callback ends the node, then either
 * outputs the ServerInfo and fires OnFinished when the installed version is new enough, or goes to
 * OnVersionError, which shows the update panel and fires OnFailed.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using Star.Rework;
using System;
using UnityEngine;
using TheGoblinQueen;
using flowgraph.variables;
using AE;

namespace flowgraph.nodes.saga.requests {
    [Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("serverInfo", AnchorType.Other), FlowgraphOutput("OnFinished", AnchorType.Event), FlowgraphOutput("OnFailed", AnchorType.Event)]
    public class RequestServerInfo : Node {

        public RequestServerInfo() {

        }
        public void Sync() {
            this.start();
        }
        public override void start() {
            base.start();
            UnifiedRequest.Instance.AppendRequest(RequestMode.ServerInfo);
            UnifiedRequest.Instance.Send(delegate (UnifiedRequest.Output data) {
                // Replies after the node stopped are ignored.
                if(this.isRunning) {
                    this.end();
                    ServerInfo response = data.ServerInfoResponse;
                    if(response != null) {
                        DateTime serverTime = response.serverDate;
                        DateTime clientTime = DateTime.Now;
                        GameConsole.LogFormat("SERVER TIME: {0}", serverTime.ToString("u"));
                        GameConsole.LogFormat("CLIENT TIME: {0}", clientTime.ToString("u"));
                        // The offset is client minus server: a device at 10:00:30 against a server
                        // at 10:00:00 stores +30 seconds.
                        TimeSpan diff = clientTime - serverTime;
                        PlayerInfo.timeDifference = diff;
                        // timeInitial reads the clock again, so it can differ slightly from
                        // clientTime.
                        PlayerInfo.timeInitial = DateTime.Now;
                        GameConsole.LogFormat("TIME DIFFERRENCE: {0}", diff.ToString());

                        // Resources.Load returns null when no VersionAsset named version is
                        // bundled, and the version check is then skipped.
                        VersionAsset currentVersion = Resources.Load<VersionAsset>("version");
                        if(currentVersion != null) {
                            // A lower part counts only while the parts before it are equal, so
                            // 2.0.0 against server 1.5.0 passes.
                            if(currentVersion.MajorVersion >= response.majorVersion) {
                                if(currentVersion.MajorVersion > response.majorVersion || currentVersion.MinorVersion >= response.minorVersion) {
                                    // The build is compared only when major and minor are equal:
                                    // local 1.4.3 against server 1.4.5 fails here, while 1.5.0
                                    // against 1.4.9 passes on the minor part.
                                    if(currentVersion.MajorVersion > response.majorVersion || currentVersion.MinorVersion > response.minorVersion || currentVersion.Build >= response.revision) {
                                        Debug.LogFormat("Current version: {0}.{1}.{2}",
                                            currentVersion.MajorVersion, currentVersion.MinorVersion, currentVersion.Build);
                                        Debug.LogFormat("Avaible version: {0}.{1}.{2}",
                                            response.majorVersion, response.minorVersion, response.revision);
                                        this.setValue("serverInfo", response);
                                        this.SyncVia("OnFinished");
                                    } else {
                                        this.OnVersionError(currentVersion, response);
                                    }
                                } else {
                                    this.OnVersionError(currentVersion, response);
                                }
                            } else {
                                this.OnVersionError(currentVersion, response);
                            }
                        } else {
                            this.setValue("serverInfo", response);
                            this.SyncVia("OnFinished");
                        }

                    } else {
                        // A reply without server info only logs and fires OnFailed; the clock
                        // offset is left unchanged.
                        GameConsole.LogError("SERVER INFO IS NULL");
                        this.SyncVia("OnFailed");
                    }
                }
            });
        }
        /// <summary>
        /// Both versions are logged as errors before the panel is shown.
        /// </summary>
        private void OnVersionError(VersionAsset current, ServerInfo server) {
            Debug.LogErrorFormat("Current version: {0}.{1}.{2}",
                    current.MajorVersion, current.MinorVersion, current.Build);
            Debug.LogErrorFormat("Avaible version: {0}.{1}.{2}",
                    server.majorVersion, server.minorVersion, server.revision);
            // The update panel is made visible before OnFailed fires.
            UIErrorPanel.Current.setVisible(true);
            UIErrorPanel.Current.showPanelUpdate(true);
            this.SyncVia("OnFailed");
        }
    }
}
