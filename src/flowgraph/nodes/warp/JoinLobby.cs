/*
 * Joins the lobby through the Warp client and reports OnJoined or OnJoinFailed. Sync zeroes the
 * timer and calls start, which adds this node as a lobby listener and sends the join. The outcome
 * comes from onJoinLobbyDone, or from update once ConnectionTimeout seconds pass without a reply.
 * Each exit calls end, which removes the listener, before firing its event.
 */
using UnityEngine;

namespace flowgraph.nodes.warp
{
    [FlowgraphInput( "Sync", AnchorType.Default)]
    [FlowgraphOutput( "OnJoined", AnchorType.Event)]
    [FlowgraphOutput( "OnJoinFailed", AnchorType.Event)]
    [FlowgraphNode("JoinLobby")]
    [System.Serializable]
    public class JoinLobby : Node, com.shephertz.app42.gaming.multiplayer.client.listener.LobbyRequestListener
    {


        [System.NonSerialized]
        [HideInInspector]
        public float timeElapsed;

        /// <summary>
        /// Seconds to wait for the join reply; with the default 5 and frames of 0.1 s, the failure
        /// fires at about the 50th update.
        /// </summary>
        public float ConnectionTimeout = 5.0f;

        public JoinLobby() : base()
        {
        }

        public void Sync()
        {
            timeElapsed = 0;
            this.start();
        }

        public override void start()
        {
            base.start();
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().AddLobbyRequestListener(this);
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().JoinLobby();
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

                // A timeout goes to the same OnJoinFailed output as a refused join.
                if (timeElapsed >= ConnectionTimeout)
                {
                    end();
                    SyncVia("OnJoinFailed");
                }

            }



        }

        public override float GetProgress()
        {
            // For example, 1 s elapsed of 5 gives 0.2.
            return Mathf.Clamp01(timeElapsed / ConnectionTimeout);
        }

        public void onJoinLobbyDone(com.shephertz.app42.gaming.multiplayer.client.events.LobbyEvent eventObj)
        {
            byte result = eventObj.getResult();
            // Only the success code counts as joined; every other code is a failure.
            if (result == com.shephertz.app42.gaming.multiplayer.client.WarpResponseResultCode.SUCCESS)
            {
                end();
                SyncVia("OnJoined");
            }
            else
            {
                end();
                SyncVia("OnJoinFailed");
            }
        }

        /// <summary>
        /// Empty handlers complete the lobby listener interface.
        /// </summary>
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
        }
    }
}
