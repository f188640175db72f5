/*
 * Requests live information for a room by ID and reports only whether the request succeeded,
 * through OnFinished or OnFailed; no room details are written to an output. start registers this
 * node as a room listener before it asks the Warp client, and the answer arrives in
 * onGetLiveRoomInfoDone. update fails the request once ConnectionTimeout seconds pass. Every exit
 * calls end first, so the listener is removed before the event fires.
 */
using UnityEngine;

namespace flowgraph.nodes.warp
{
    [FlowgraphInput( "Sync", AnchorType.Default)]
    [FlowgraphInput( "RoomID", AnchorType.String)]
    [FlowgraphOutput( "OnFinished", AnchorType.Event)]
    [FlowgraphOutput( "OnFailed", AnchorType.Event)]
    [FlowgraphNode("GetLiveRoomInfo")]
        [System.Serializable]
        public class GetLiveRoomInfo : Node, com.shephertz.app42.gaming.multiplayer.client.listener.RoomRequestListener
    {


        [System.NonSerialized]
        [HideInInspector]
        public float timeElapsed;

        /// <summary>
        /// Deadline in seconds; once it passes, end has removed the listener and a late reply is no
        /// longer received.
        /// </summary>
        public float ConnectionTimeout = 5.0f;

        public GetLiveRoomInfo() : base()
        {
        }

        public void Sync()
        {
            // Reset before each request so time left over from an earlier run does not shorten the
            // new one.
            timeElapsed = 0;
            this.start();
        }

        public string getRoomID()
        {
            // Null when nothing is connected or the value is not a string, and that null goes
            // straight into the request.
            return getInputValue("RoomID", null) as string;
        }

        public override void start()
        {
            base.start();
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().AddRoomRequestListener(this);

            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().GetLiveRoomInfo(getRoomID());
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

                // A timeout uses the same OnFailed output as a rejected request, so downstream
                // nodes cannot tell the two apart.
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
        /// Empty handlers for the other room callbacks that the interface requires.
        /// </summary>
        public void onSubscribeRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
        }

        public void onUnSubscribeRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
        }

        public void onJoinRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
        }

        public void onLeaveRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
        }

        public void onGetLiveRoomInfoDone(com.shephertz.app42.gaming.multiplayer.client.events.LiveRoomInfoEvent eventObj)
        {

            byte result = eventObj.getResult();

            if (result == com.shephertz.app42.gaming.multiplayer.client.WarpResponseResultCode.SUCCESS)
            {
                end();
                SyncVia("OnFinished");
            }
            else
            {
                end();
                SyncVia("OnFailed");
            }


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
