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
    [FlowgraphNode("SubscribeLobby")]//Turn this flag on to Show node in Flowgraph GUI../Assets/flowGraph/Nodes/Warp
    [FlowgraphInput("Sync", AnchorType.Default)] //define input
    [FlowgraphOutput("OnSubscribed", AnchorType.Event)] //define output
    [FlowgraphOutput("OnSubscribeFailed", AnchorType.Event)]
    public class SubscribeLobby : Node,  LobbyRequestListener{
		/// <summary>
		/// Subscribes to the lobby and waits for the server reply, failing if no reply arrives
		/// within ConnectionTimeout seconds.
		/// </summary>
		[System.NonSerialized]
		[HideInInspector]
        public float timeElapsed;
		public float ConnectionTimeout = 5f;
        public SubscribeLobby () : base() {}
        #region Unity Flowcharter Mehod
        public void Sync() { //called by other node
            // The timer is reset on Sync only, so calling start directly keeps the previous
            // elapsed time.
            timeElapsed = 0f;
			start();
        }
		
        public override void start () {
            base.start();
            // The listener is added before the request so a fast reply is not missed.
            WarpClient.GetInstance().AddLobbyRequestListener(this);  
			WarpClient.GetInstance().SubscribeLobby();//start subcribing when this node activate.
        }
		

        public override void end () {
            WarpClient.GetInstance().RemoveLobbyRequestListener(this);  
            base.end();
        }
		
		public override void update(float dt)
		{
			base.update(dt);
            // Timeout and reply both call end, which removes the listener, so after one outcome
            // the other cannot fire a second event.
            if(isRunning) {
                timeElapsed += dt;
                if (timeElapsed >= ConnectionTimeout) {
                    end();
                    SyncVia("OnSubscribeFailed");
                }
            }
		}
		
		public override float GetProgress()
		{
			// Reports 0 to 1 as the timeout runs out; with a 5 second timeout, 2.5 seconds elapsed
			// gives 0.5.
			return Mathf.Clamp01(timeElapsed / ConnectionTimeout);
		}
        #endregion //Unity Flowcharter Method

        #region Warp Message Handler
		//warp notify repons event handler are here.
        public void onSubscribeLobbyDone(LobbyEvent eventObj) 
        {
			byte result = eventObj.getResult();
			
			switch (result)
			{
			// Any result other than SUCCESS is treated as failure.
			case WarpResponseResultCode.SUCCESS:		
				this.end();	//stop this node when get respone from warp SUCCESS   
				SyncVia("OnSubscribed");
				break;
			default:
				this.end();	//stop this node when get respone from warp FAIL
				SyncVia("OnSubscribeFailed");
				break;
			}
        }
		
        public void onJoinLobbyDone(LobbyEvent eventObj)
        {
        }
		
        public void onUnSubscribeLobbyDone(LobbyEvent eventObj) 
        {
        }
		
        public void onLeaveLobbyDone(LobbyEvent eventObj)
        {
        }
		
		public void onGetLiveLobbyInfoDone(LiveRoomInfoEvent eventObj)
		{
		}
        #endregion //Warp Message Handler
    }
}
