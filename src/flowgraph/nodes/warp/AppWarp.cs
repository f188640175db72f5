/*
 * Init starts the node and sets up the WarpClient singleton from apiKey, secretKey and
 * maxRecoveryTime, then fires OnInitialized. Every update, running or not, calls the client's
 * Update so that it can deliver the listener callbacks that the Connect and chat nodes wait for.
 */
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;

namespace flowgraph.nodes.warp {
    [System.Serializable, FlowgraphNode("AppWarp"), FlowgraphInput("Init", AnchorType.Default), FlowgraphInput("Stop", AnchorType.Default), FlowgraphOutput("OnInitialized", AnchorType.Event)]
    public class AppWarp : Node {

        public string apiKey, secretKey;
        public int maxRecoveryTime;

        public AppWarp() {
        }

        public void Init() {
			start();
            // Setup is skipped when an instance already exists, so a second Init keeps the first
            // keys and settings.
            if (WarpClient.GetInstance() == null) {
                WarpClient.initialize(apiKey, secretKey);
                WarpClient.setRecoveryAllowance(maxRecoveryTime);
            }

            SyncVia("OnInitialized");
        }

        public override void update(float dt) {
            base.update(dt);
            if (WarpClient.GetInstance() != null) {
                WarpClient.GetInstance().Update();
            }
        }
    }

}
