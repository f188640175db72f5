/*
 * Sends the Message input as room chat and waits for the client's reply. Sync starts the node,
 * which registers it as a chat listener. onSendChatDone then ends it, which unregisters the
 * listener, and fires OnMessageSent or OnSendFailed. Replies for private chats are ignored.
 */
using UnityEngine;

using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.message;
using com.shephertz.app42.gaming.multiplayer.client.command;

namespace flowgraph.nodes.warp {
    [System.Serializable, FlowgraphNode("ChatSender"), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("Message", AnchorType.Other), FlowgraphOutput("OnMessageSent", AnchorType.Event), FlowgraphOutput("OnSendFailed", AnchorType.Event)]
    public class ChatSender : Node, ChatRequestListener {

        public ChatSender() {
        }
        
        public void Sync() {
            // Runs before the send so that the listener is registered before any reply can arrive.
            start();
            object val = getInputValue("Message");

            // Any value is accepted; null becomes an empty message and other objects are sent as
            // their ToString text.
            string msg = val != null ? val.ToString() : string.Empty;
            
            WarpClient.GetInstance().SendChat(msg);   
        }
        
        public override void start() {
            base.start();
            WarpClient.GetInstance().AddChatRequestListener(this);
        }
        
        public override void end() {
            WarpClient.GetInstance().RemoveChatRequestListener(this);
            base.end();
        }
        
        /// <summary>
        /// Returns no fraction, since the time the reply takes is unknown.
        /// </summary>
        public override float GetProgress() {
            return float.PositiveInfinity;
        }

        public void onSendChatDone(byte result) {
            // Ends before firing outputs, so the listener is gone if a downstream node sends
            // again.
            end();
            // Any result code other than SUCCESS counts as a failure.
            if (result == WarpResponseResultCode.SUCCESS) {
                SyncVia("OnMessageSent");
            } else {
                SyncVia("OnSendFailed");    
            }
        }
        public void onSendPrivateChatDone(byte result) {
            
        }
    }
}
