/*
 * Forwards Warp server notifications into the graph. Sync calls start, which adds the node to the
 * WarpClient instance as a notification listener, and end removes it. No handler here calls end,
 * so the node keeps listening until it is ended elsewhere. The room created and destroyed, user
 * joined and left, and user paused and resumed notifications each write RoomID and UserName and
 * then fire the matching event. The other callbacks are empty, so those notifications produce no
 * output.
 */
using UnityEngine;
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.message;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;

namespace flowgraph.nodes.warp {
    /// <summary>
    /// Main node thats handle message from warp server
    /// </summary>
    [System.Serializable]
    [FlowgraphNode("RoomLiestener")]//Turn this flag on to Show node in Flowgraph GUI../Assets/flowGraph/Nodes/Warp
    [FlowgraphInput("Sync", AnchorType.Default)] //define input
    [FlowgraphOutput("OnUserResumed", AnchorType.Event)] //define output
    [FlowgraphOutput("OnUserPaused", AnchorType.Event)]
    [FlowgraphOutput("OnUserJoinedRoom", AnchorType.Event)]
    [FlowgraphOutput("OnRoomDestroyed", AnchorType.Event)]
    [FlowgraphOutput("RoomID", AnchorType.String)]
    [FlowgraphOutput("OnRoomCreaded", AnchorType.Event)]
    [FlowgraphOutput("UserName", AnchorType.String)]
    [FlowgraphOutput("OnUserLeftRoom", AnchorType.Event)]
    public class RoomLiestener : Node,  NotifyListener
    {
        public RoomLiestener () : base() {}
        #region Unity Flowcharter Mehod
        public void Sync() { //called by other node
            start();
        }
		
        public override void start () {
            base.start();
            WarpClient.GetInstance().AddNotificationListener(this);  
        }
		

        public override void end () {
            WarpClient.GetInstance().RemoveNotificationListener(this);
            base.end();
        }
        #endregion //Unity Flowcharter Method

        #region Warp Message Handler
		//warp notify repons event handler are here.
        public void onRoomCreated(RoomData eventObj)  
        {
			// Here and in onRoomDestroyed, the room owner goes out as UserName, whereas the user
			// events output the user they name.
			setValue("RoomID",   eventObj.getId());
            setValue("UserName", eventObj.getRoomOwner());
			
            // Fires the declared output, spelled "OnRoomCreaded".
            SyncVia("OnRoomCreaded");

        }

        public void onRoomDestroyed(RoomData eventObj)
        {
            setValue("RoomID", eventObj.getId());
            setValue("UserName", eventObj.getRoomOwner());

            SyncVia("OnRoomDestroyed");
        }

        public void onUserLeftRoom(RoomData eventObj, string username)
        {
            // Values are set before SyncVia, so nodes reached through the event read this
            // notification's RoomID and UserName.
            setValue("RoomID", eventObj.getId());
            setValue("UserName", username);

            SyncVia("OnUserLeftRoom");
        }

        public void onUserJoinedRoom(RoomData eventObj, string username)
        {
            setValue("RoomID",    eventObj.getId());
            setValue("UserName", username);
            SyncVia("OnUserJoinedRoom");
        }

        /// <summary>
        /// Lobby join and leave notifications are received but set no values and fire no event.
        /// </summary>
        public void onUserLeftLobby(LobbyData eventObj, string username) 
        {
           
        }
		
        public void onUserJoinedLobby(LobbyData eventObj, string username)
        {
           
        }
		
        /// <summary>
        /// locid is output as RoomID whether isLobby is true or false, so downstream nodes may
        /// receive a lobby id here.
        /// </summary>
        public void onUserPaused(string locid , bool isLobby , string username)  
        {
            setValue("UserName", username);
			setValue("RoomID",   locid);
            SyncVia("OnUserPaused");
        }
		
        public void onUserResumed(string locid , bool isLobby , string username) 
        {
            setValue("UserName", username);
			setValue("RoomID",   locid);
            SyncVia("OnUserResumed");
        }

        /// <summary>
        /// Chat, peer updates, property changes, moves, game start and stop, and turn requests are
        /// all ignored here.
        /// </summary>
        public void onChatReceived(ChatEvent eventObj)
        {
           
        }
		
        public void onUpdatePeersReceived(UpdateEvent eventObj)
        {
		   
		}
			
        public void onUserChangeRoomProperty (RoomData roomData, string sender, Dictionary<string, object> properties, Dictionary<string, string> lockedPropertiesTable){
		
		}
			
		public void onPrivateChatReceived (string sender, string message){
		
		}
			
		public void onMoveCompleted(MoveEvent moveEvent){
		}
		
		public void onGameStarted (string sender, string roomId, string nextTurn) {
		
		}
		
		public void onGameStopped (string sender, string roomId) {
		}
		
		public void onPrivateUpdateReceived(string sender, byte[] update, bool fromUdp)
		{
		}
	
		public void onNextTurnRequest(string lastTurn)
		{
		}
        #endregion //Warp Message Handler
    }
    
}
