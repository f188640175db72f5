/*
 * Fetches live lobby info and publishes the names of the users in the lobby as the Info array.
 * start registers a lobby listener and requests the info. onGetLiveLobbyInfoDone then either
 * stores the joined users and fires OnFinished, or fires OnFailed. update fires OnFailed once
 * ConnectionTimeout seconds pass with no reply. end runs first on every path, so the listener is
 * gone before the event fires.
 */
using UnityEngine;

namespace flowgraph.nodes.warp
{
    [FlowgraphInput( "Sync", AnchorType.Default)]
    [FlowgraphOutput( "OnFinished", AnchorType.Event)]
    [FlowgraphOutput( "OnFailed", AnchorType.Event)]
    [FlowgraphOutput( "Info", AnchorType.Array)]
    [FlowgraphNode("RequestLobbyInfo")]
        [System.Serializable]
        public class RequestLobbyInfo : Node, com.shephertz.app42.gaming.multiplayer.client.listener.LobbyRequestListener
    {

        [System.NonSerialized]
        [HideInInspector]
        public float timeElapsed;

        /// <summary>
        /// Seconds before the request counts as failed.
        /// </summary>
        public float ConnectionTimeout = 5.0f;

        public RequestLobbyInfo() : base()
        {
        }

        public void Sync()
        {
            // Reset so each Sync starts a full timeout window.
            timeElapsed = 0;
            this.start();
        }

        public override void start()
        {
            base.start();
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().AddLobbyRequestListener(this);
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().GetLiveLobbyInfo();
        }

        public override void end()
        {
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().RemoveLobbyRequestListener(this);
            base.end();
        }

        public override void update(float dt)
        {
            base.update(dt);

            if (isRunning)
            {
                timeElapsed += dt;

                if (timeElapsed >= ConnectionTimeout)
                {
                    end();
                    SyncVia("OnFailed");
                }

            }



        }

        public override float GetProgress()
        {
            return Mathf.Clamp01(timeElapsed / ConnectionTimeout);
        }

        /// <summary>
        /// Empty handlers complete the lobby listener interface; only the live-info reply is used.
        /// </summary>
        public void onJoinLobbyDone(com.shephertz.app42.gaming.multiplayer.client.events.LobbyEvent eventObj)
        {
        }

        public void onSubscribeLobbyDone(com.shephertz.app42.gaming.multiplayer.client.events.LobbyEvent eventObj)
        {
        }

        public void onUnSubscribeLobbyDone(com.shephertz.app42.gaming.multiplayer.client.events.LobbyEvent eventObj)
        {
        }

        public void onLeaveLobbyDone(com.shephertz.app42.gaming.multiplayer.client.events.LobbyEvent eventObj)
        {
        }

        public void onGetLiveLobbyInfoDone(com.shephertz.app42.gaming.multiplayer.client.events.LiveRoomInfoEvent eventObj)
        {

            // Success is the only code that yields data; any other code fires OnFailed without
            // setting Info.
            if(eventObj.getResult()== com.shephertz.app42.gaming.multiplayer.client.WarpResponseResultCode.SUCCESS)
            {
                end();
                
                // Each joined user is logged, then the whole array becomes the Info output before
                // OnFinished fires.
                string[] data = eventObj.getJoinedUsers();
                foreach (var item in data)
                {
                    Debug.Log("JOINED USER: " + item);
                }
                setValue("Info", data);
                SyncVia("OnFinished");
            }
            else
            {
                end();
                SyncVia("OnFailed");
            }
        }
    }
}
