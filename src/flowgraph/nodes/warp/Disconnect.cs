/*
 * Disconnects the Warp client and signals either OnDisconnected or OnDisconnectTimeout. Sync
 * resets the timer and starts the node, which registers as a connection listener and issues the
 * disconnect. update counts time while the node runs. Whichever comes first, the callback or the
 * deadline, calls end to detach the listener before firing its event.
 */
using UnityEngine;

namespace flowgraph.nodes.warp
{
    [FlowgraphInput( "Sync", AnchorType.Default)]
    [FlowgraphOutput( "OnDisconnected", AnchorType.Event)]
    [FlowgraphOutput( "OnDisconnectTimeout", AnchorType.Event)]
    [FlowgraphNode("Disconnect")]
    [System.Serializable]
    public class Disconnect : Node, com.shephertz.app42.gaming.multiplayer.client.listener.ConnectionRequestListener
    {


        [System.NonSerialized]
        [HideInInspector]
        public float timeElapsed;

        /// <summary>
        /// Seconds to wait for onDisconnectDone before reporting a timeout.
        /// </summary>
        public float ConnectionTimeout = 5.0f;

        public Disconnect() : base()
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
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().AddConnectionRequestListener(this);

            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().Disconnect();
        }

        public override void end()
        {
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().RemoveConnectionRequestListener(this);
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
                    SyncVia("OnDisconnectTimeout");
                }

            }



        }

        public override float GetProgress()
        {
            return Mathf.Clamp01(timeElapsed / ConnectionTimeout);
        }

        /// <summary>
        /// The result code is not checked, so any disconnect reply counts as success.
        /// </summary>
        public void onDisconnectDone(com.shephertz.app42.gaming.multiplayer.client.events.ConnectEvent eventObj)
        {
            end();
            SyncVia("OnDisconnected");
        }

        /// <summary>
        /// Empty: the listener interface requires it.
        /// </summary>
        public void onConnectDone(com.shephertz.app42.gaming.multiplayer.client.events.ConnectEvent eventObj)
        {
        }

        public void onInitUDPDone(byte resultCode)
        {
        }
    }
}
