/*
 * Reads the invaderId and targetId properties of a room and publishes them as string outputs. It
 * asks the Warp client for the room's live info, and onGetLiveRoomInfoDone fires OnFinished only
 * when the request succeeded and both properties are present. A failed request, a missing property
 * and no reply within ConnectionTimeout seconds all lead to OnFailed. As in the other request
 * nodes, end detaches the room listener before any event fires.
 */
using System;
using UnityEngine;

namespace flowgraph.nodes.warp
{
    [FlowgraphInput( "Sync", AnchorType.Default)]
    [FlowgraphInput( "RoomID", AnchorType.String)]
    [FlowgraphOutput( "OnFinished", AnchorType.Event)]
    [FlowgraphOutput( "OnFailed", AnchorType.Event)]
    [FlowgraphOutput( "invaderId", AnchorType.String)]
    [FlowgraphOutput( "targetId", AnchorType.String)]
        [System.Serializable]
        public class GetPvPRoomData : Node, com.shephertz.app42.gaming.multiplayer.client.listener.RoomRequestListener
    {

        public bool isInvader = true;
        [System.NonSerialized]
        [HideInInspector]
        public float timeElapsed;

        /// <summary>
        /// Seconds before update gives up; GetProgress reaches 1 at the same moment.
        /// </summary>
        public float ConnectionTimeout = 5.0f;

        public GetPvPRoomData() : base()
        {
        }

        public void Sync()
        {
            timeElapsed = 0;
            this.start();
        }

        public string getRoomID()
        {
            // Returns null for a missing or non-string input.
            return getInputValue("RoomID", null) as string;
        }

        public override void start()
        {
            base.start();
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().AddRoomRequestListener(this);

            // This is the same live-info request GetLiveRoomInfo sends; the two nodes differ only
            // in what they read from the reply.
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

                // A timeout and a rejected request share OnFailed with the missing-property case.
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
        /// Empty: the listener interface requires it.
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
                // end runs before the properties are checked, so the early return below still
                // leaves the listener detached.
                end();
                var properties = eventObj.getProperties();
                // A room without either property has no PvP data.
                if (properties == null || !properties.ContainsKey("invaderId") || !properties.ContainsKey("targetId"))
                {
                    SyncVia("OnFailed");
                    return;
                }
                // ToString turns each stored property value into text; the outputs are set before
                // OnFinished so downstream nodes can read them.
                setValue("invaderId", properties["invaderId"].ToString());
                setValue("targetId", properties["targetId"].ToString());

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
