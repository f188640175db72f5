/*
 * Joins the room whose ID arrives on the RoomID input and reports OnJoined or OnJoinFailed. start
 * registers a room listener with the Warp client and then requests the join. onJoinRoomDone maps
 * the result code to an event, and update turns a missing reply into OnJoinFailed after
 * ConnectionTimeout seconds. Only Sync zeroes timeElapsed, so a fresh run should begin there.
 * Every outcome calls end before firing, so the listener is removed first.
 */
using UnityEngine;

namespace flowgraph.nodes.warp
{
    [FlowgraphInput( "Sync", AnchorType.Default)]
    [FlowgraphInput( "RoomID", AnchorType.String)]
    [FlowgraphOutput( "OnJoined", AnchorType.Event)]
    [FlowgraphOutput( "OnJoinFailed", AnchorType.Event)]
    [FlowgraphNode("JoinRoom")]
    [System.Serializable]
    public class JoinRoom : Node, com.shephertz.app42.gaming.multiplayer.client.listener.RoomRequestListener
    {


        [System.NonSerialized]
        [HideInInspector]
        public float timeElapsed;

        /// <summary>
        /// Seconds allowed for the join; GetProgress divides by this value.
        /// </summary>
        public float ConnectionTimeout = 5.0f;

        public JoinRoom() : base()
        {
        }

        public void Sync()
        {
            timeElapsed = 0;
            this.start();
        }

        /// <summary>
        /// Null for a missing or non-string input, and that null is passed to JoinRoom as it is.
        /// </summary>
        public string getRoomID()
        {
            return getInputValue("RoomID", null) as string;
        }

        public override void start()
        {
            base.start();
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().AddRoomRequestListener(this);

            // Sent after the listener is added so the reply has a handler.
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().JoinRoom(getRoomID());
        }

        public override void end()
        {
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().RemoveRoomRequestListener(this);
            base.end();
        }

        public override void update(float dt)
        {
            base.update(dt);

            if (isRunning)
            {
                timeElapsed += dt;

                // Once the deadline is reached, the node treats it like a refused join.
                if (timeElapsed >= ConnectionTimeout)
                {
                    end();
                    SyncVia("OnJoinFailed");
                }

            }



        }

        public override float GetProgress()
        {
            return Mathf.Clamp01(timeElapsed / ConnectionTimeout);
        }

        public void onJoinRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
            byte result = eventObj.getResult();
            // Any code other than success fails the join.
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
        /// Empty: this node handles only the join reply, and the remaining handlers satisfy the
        /// interface.
        /// </summary>
        public void onSubscribeRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
        }

        public void onUnSubscribeRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
        }

        public void onLeaveRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
        }

        public void onGetLiveRoomInfoDone(com.shephertz.app42.gaming.multiplayer.client.events.LiveRoomInfoEvent eventObj)
        {
        }

        public void onSetCustomRoomDataDone(com.shephertz.app42.gaming.multiplayer.client.events.LiveRoomInfoEvent eventObj)
        {
        }

        public void onUpdatePropertyDone(com.shephertz.app42.gaming.multiplayer.client.events.LiveRoomInfoEvent lifeLiveRoomInfoEvent)
        {
        }

        public void onLockPropertiesDone(byte result)
        {
        }

        public void onUnlockPropertiesDone(byte result)
        {
        }

    }
}
