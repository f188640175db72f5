/*
 * Subscribes to the Warp room named by the RoomID input and reports the outcome, with a timeout.
 * Sync resets timeElapsed and calls start, which registers the node as a room-request listener and
 * sends the subscribe request. Either onSubscribeRoomDone or a timeout in update then calls end,
 * which removes the listener, and fires OnSubscribed or OnSubscribeFailed.
 */
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.message;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;

namespace flowgraph.nodes.warp {
    /// <summary>
    /// Main node thats handle message from warp server
    /// </summary>
    [System.Serializable]
    [FlowgraphNode("SubscribeRoom")]//Turn this flag on to Show node in Flowgraph GUI../Assets/flowGraph/Nodes/Warp
    [FlowgraphInput("Sync", AnchorType.Default)] //define input
    [FlowgraphInput("RoomID", AnchorType.String)] //define input
    [FlowgraphOutput("OnSubscribed", AnchorType.Event)] //define output
    [FlowgraphOutput("OnSubscribeFailed", AnchorType.Event)]
    public class SubscribeRoom : Node,  RoomRequestListener{
		/// <summary>
		/// Not serialized, so it is not saved with the graph; Sync resets it to 0 on each run.
		/// </summary>
		[System.NonSerialized]
		[HideInInspector]
        public float timeElapsed;
		/// <summary>
		/// Seconds to wait for a response before failing; the default is 5.
		/// </summary>
		public float ConnectionTimeout = 5f;
        public SubscribeRoom () : base() {}
        #region Unity Flowcharter Mehod
        public void Sync() { //called by other node
            timeElapsed = 0f;
			start();
        }
		
		public string getRoomID() {
			return getInputString("RoomID", null);
		}
		
        public override void start () {
            base.start();
            // The listener is added before the request is sent, so the response has a receiver.
            WarpClient.GetInstance().AddRoomRequestListener(this);  
            WarpClient.GetInstance().SubscribeRoom(getRoomID());
        }
		

        public override void end () {
            WarpClient.GetInstance().RemoveRoomRequestListener(this);  
            base.end();
        }
		
		public override void update(float dt)
		{
			base.update(dt);
            if(isRunning) {
                timeElapsed += dt;
                // E.g. with the default 5 s and 0.02 s frames, the node fails after about 250
                // frames without a response.
                if (timeElapsed >= ConnectionTimeout) {
                    end();
                    SyncVia("OnSubscribeFailed");
                }
            }
		}
		
		public override float GetProgress()
		{
			// E.g. 2.5 s of 5 gives 0.5; the value is clamped to 0..1.
			return Mathf.Clamp01(timeElapsed / ConnectionTimeout);
		}
        #endregion //Unity Flowcharter Method

        #region Warp Message Handler
		//warp notify repons event handler are here.
        public void onSubscribeRoomDone(RoomEvent eventObj) 
        {
			byte result = eventObj.getResult();
			// Any result other than SUCCESS counts as failure and is logged with the room id and
			// result code.
			switch (result)
			{
			case WarpResponseResultCode.SUCCESS:		
				this.end();	//stop this node when get respone from warp SUCCESS   
				SyncVia("OnSubscribed");
				break;
			default:
				this.end();	//stop this node when get respone from warp FAIL
				Debug.LogError("Error subscribing room " + getRoomID() + " " + eventObj.getResult());
				SyncVia("OnSubscribeFailed");
				break;
			}
        }
		
        /// <summary>
        /// The remaining room callbacks are empty, so only the subscribe response affects this
        /// node.
        /// </summary>
        public void onUnSubscribeRoomDone(RoomEvent eventObj) {
        }
		
        public void onJoinRoomDone(RoomEvent eventObj) 
        {
           
        }
		
        public void onLeaveRoomDone(RoomEvent eventObj)
        {  
        }
		
		public void onGetLiveRoomInfoDone(LiveRoomInfoEvent eventObj)
		{
		}
		
        public void onSetCustomRoomDataDone(LiveRoomInfoEvent eventObj) 
        {   
        }
		
		public void onUpdatePropertyDone(LiveRoomInfoEvent lifeLiveRoomInfoEvent)
		{
		}
			
		public void onLockPropertiesDone(byte result){
		}
			
		public void onUnlockPropertiesDone(byte result){
		}
        #endregion //Warp Message Handler
    }
}
