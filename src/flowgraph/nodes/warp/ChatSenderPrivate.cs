/*
 * Sends the Message input privately to the user named by UserName and waits for the client's
 * reply. Sync starts the node, which registers it as a chat listener. onSendPrivateChatDone then
 * ends it, which unregisters the listener, and fires OnMessageSent or OnSendFailed. Replies for
 * room chat are ignored.
 */
using UnityEngine;

using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.message;
using com.shephertz.app42.gaming.multiplayer.client.command;

namespace flowgraph.nodes.warp {
    [System.Serializable, FlowgraphNode("ChatSenderPrivate"), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("UserName", AnchorType.String), FlowgraphInput("Message", AnchorType.String), FlowgraphOutput("OnMessageSent", AnchorType.Event), FlowgraphOutput("OnSendFailed", AnchorType.Event)]
    public class ChatSenderPrivate : Node, ChatRequestListener {
        
        public ChatSenderPrivate() {
        }

        public void Sync() {
            // Registers the listener before sending so that the reply cannot arrive unheard.
            start();
            // Both inputs fall back to an empty string, so sending still happens, with empty text
            // or to an empty name.
            string userName = getInputString("UserName", string.Empty);
            string msg = getInputString("Message", string.Empty);
            
            // Logs the message and recipient to the game console before sending.
            GameConsole.Log(string.Format("SENDING '{0}' to '{1}'", msg, userName));
            WarpClient.GetInstance().sendPrivateChat(userName, msg);   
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
        /// Returns no fraction while waiting for the reply.
        /// </summary>
        public override float GetProgress() {
            return float.PositiveInfinity;
        }
        
        public void onSendChatDone(byte result) {
            
        }
                
        public void onSendPrivateChatDone(byte result) {
            // Ends before firing outputs, so the listener is already removed if a downstream node
            // sends again.
            end();
            // Any result code other than SUCCESS takes OnSendFailed.
            if (result == WarpResponseResultCode.SUCCESS) {
                SyncVia("OnMessageSent");
            } else {
                SyncVia("OnSendFailed");    
            }
        }
    }
}
