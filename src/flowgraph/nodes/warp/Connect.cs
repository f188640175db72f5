/*
 * Makes sure the user is connected to the server, with a time limit. Sync resets the timer and
 * starts the node; start registers connection and zone listeners and asks the client for the
 * online users. If the reply lists the user, the node ends and fires OnConnected; otherwise it
 * calls Connect, and onConnectDone ends the node and fires OnConnected or OnConnectionFailed. If
 * no result arrives within ConnectionTimeout seconds, update ends the node and fires
 * OnConnectionFailed. Every path goes through end, which unregisters both listeners.
 */
using UnityEngine;

using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.message;
using com.shephertz.app42.gaming.multiplayer.client.command;

/**
 * Connect
 **/
namespace flowgraph.nodes.warp {
    [System.Serializable, FlowgraphNode("Connect"), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("UserName", AnchorType.String), FlowgraphOutput("OnConnected", AnchorType.Event), FlowgraphOutput("OnConnectionFailed", AnchorType.Event)]
    public class Connect : Node, ConnectionRequestListener, ZoneRequestListener {
        
        /// <summary>
        /// Used only when the UserName input does not hold a string.
        /// </summary>
        public string UserName;
        
        /// <summary>
        /// Seconds since Sync; it is not serialized and is left at its last value after the node
        /// ends.
        /// </summary>
        [System.NonSerialized, HideInInspector]
        public float timeElapsed = 0f;
        
        /// <summary>
        /// Covers the online-users query and the connect attempt together, since the timer starts
        /// at Sync.
        /// </summary>
        public float ConnectionTimeout = 5f;

        public Connect() {
        }

        public void Sync() {
            timeElapsed = 0f;
            start();
        }

        public string getUserName() {
            // A null input or a value of any other type gives null here and so falls back to the
            // field.
            string userName = getInputValue("UserName") as string; 
            return userName == null ? UserName : userName;
        }
        
        public override void start() {
            base.start();
            WarpClient.GetInstance().AddConnectionRequestListener(this);
            WarpClient.GetInstance().AddZoneRequestListener(this);
            
            Debug.LogWarning("Checking player: " + getUserName());
            // The result arrives in onGetOnlineUsersDone, which decides between reporting success
            // directly and calling Connect.
            WarpClient.GetInstance().GetOnlineUsers();
            
        }
        
        public override void end() {
            WarpClient.GetInstance().RemoveZoneRequestListener(this);
            WarpClient.GetInstance().RemoveConnectionRequestListener(this);
            base.end();
        }
        
        public override void update(float dt) {
            base.update(dt);
            if (isRunning) {
                timeElapsed += dt;
                // With the default 5 seconds and a dt of 0.016, this fires on the 313th update,
                // since 312 updates add up to only 4.992 seconds.
                if (timeElapsed >= ConnectionTimeout) {
                    end();
                    SyncVia("OnConnectionFailed");
                }
            }
        }
        
        public override float GetProgress() {
            // Reported whether or not the node is running, e.g. 2.5 of 5 seconds gives 0.5; after
            // a timeout it stays at 1.
            return Mathf.Clamp01(timeElapsed/ConnectionTimeout);
        }

        public void onConnectDone(ConnectEvent eventObj) {
            byte code = eventObj.getResult();
            // A successful or failed connect both end the node first, so the timeout check in
            // update stops.
            if (code == WarpResponseResultCode.SUCCESS) {
                end();
                SyncVia("OnConnected");
            } else {
                end();
                SyncVia("OnConnectionFailed");  
			}
        }

        public void onDisconnectDone(ConnectEvent eventObj) {
        }

        public void onInitUDPDone(byte resultCode) {
        }
        
        public void onDeleteRoomDone(RoomEvent eventObj) {
        }
        public void onGetAllRoomsDone(AllRoomsEvent eventObj) {
        }
        public void onCreateRoomDone(RoomEvent eventObj) {
        }
        public void onGetOnlineUsersDone(AllUsersEvent eventObj) {
            string name = getUserName();
            
            // A failed query, or a list without the name, falls through to a fresh connect
            // attempt.
            if (eventObj.getResult() == WarpResponseResultCode.SUCCESS) {
                string[] users = eventObj.getUserNames();
                foreach (string user in users) {
                    // Names must match exactly, case included.
                    if (user == name) {
                        end();
                        SyncVia("OnConnected");
                        return;
                    }
                }
            }
            
            Debug.LogWarning("Connecting player: " + name);
            // The answer comes back through onConnectDone, or the timeout fires
            // OnConnectionFailed.
            WarpClient.GetInstance().Connect(name);
        }
        public void onGetLiveUserInfoDone(LiveUserInfoEvent eventObj) {
        }
        public void onSetCustomUserDataDone(LiveUserInfoEvent eventObj) {
        }
        public void onGetMatchedRoomsDone(MatchedRoomsEvent matchedRoomsEvent) {
        }
    }
}
