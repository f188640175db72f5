/*
 * Creates a multiplayer room through the Warp client and reports the result on one of two event
 * outputs, with the new room's ID on RoomID. Sync zeroes the timer and calls start, which
 * registers this node as a zone listener and sends the create request. The answer arrives in
 * onCreateRoomDone, or update reports a failure once the timeout passes with no reply. Both paths
 * call end, which detaches the listener, before firing their event, so a reply that comes after
 * the timeout no longer reaches this node.
 */
using System.Collections.Generic;
using UnityEngine;

namespace flowgraph.nodes.warp
{
    [FlowgraphInput( "Sync", AnchorType.Default)]
    [FlowgraphInput( "RoomName", AnchorType.String)]
    [FlowgraphInput( "RoomOwner", AnchorType.String)]
    [FlowgraphInput( "RoomUsers", AnchorType.Integer)]
    [FlowgraphInput( "RoomData", AnchorType.Other)]
    [FlowgraphOutput( "OnCreateFailed", AnchorType.Event)]
    [FlowgraphOutput( "OnRoomCreated", AnchorType.Event)]
    [FlowgraphOutput( "RoomID", AnchorType.String)]
    [FlowgraphNode("CreateRoom")]
    [System.Serializable]
    public class CreateRoom : Node, com.shephertz.app42.gaming.multiplayer.client.listener.ZoneRequestListener
    {
        /// <summary>
        /// Fallback used when the RoomName input is absent or not a string.
        /// </summary>
        public string RoomName;
        public string RoomOwner;
        /// <summary>
        /// Fallback when RoomUsers is not connected; a connected value is unboxed as int, so it
        /// must carry an int.
        /// </summary>
        public int RoomUsers;

        /// <summary>
        /// Seconds since the current request was sent; Sync resets it and update advances it.
        /// </summary>
        [System.NonSerialized]
        [HideInInspector]
        public float timeElapsed;

        /// <summary>
        /// Seconds to wait for a reply; with the default 5 and frames of 0.02 s, the failure fires
        /// at about the 250th update.
        /// </summary>
        public float RequestTimeout = 5.0f;

        public CreateRoom() : base()
        {
        }

        public void Sync()
        {
            // Zeroed before start so a repeated Sync gets the full timeout window instead of
            // keeping the previous run's elapsed time.
            timeElapsed = 0;
            this.start();
        }

        public override void start()
        {
            base.start();
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().AddZoneRequestListener(this);

            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().CreateRoom(getRoomName(), getRoomOwner(), getRoomUsers(), getRoomData());
             
        }

        public string getRoomName()
        {
            // A connected input overrides the field; the as-cast turns a non-string value into
            // null, which also selects the field.
            string roomName = getInputValue("RoomName", null) as string;
            if (roomName == null)
                return RoomName;
            return roomName;
        }

        public string getRoomOwner()
        {
            string roomOwner = getInputValue("RoomOwner", null) as string;
            if (roomOwner == null)
                return RoomOwner;
            return roomOwner;
        }

        public int getRoomUsers()
        {
            object roomUsers = getInputValue("RoomUsers", null);
            if (roomUsers == null)
                return RoomUsers;
            return (int)roomUsers;
        }

        public Dictionary<string, object> getRoomData()
        {
            // There is no field fallback here, so a missing or wrongly typed input sends null as
            // the room data.
            return getInputValue("RoomData", null) as Dictionary<string, object>;
        }

        public override void end()
        {
            com.shephertz.app42.gaming.multiplayer.client.WarpClient.GetInstance().RemoveZoneRequestListener(this);
            base.end();
        }

        public override void update(float dt)
        {
            base.update(dt);

            if (isRunning)
            {
                timeElapsed += dt;

                // A reply that never arrives ends the node here and uses the same output as a
                // rejected request.
                if (timeElapsed >= RequestTimeout)
                {
                    end();
                    SyncVia("OnCreateFailed");
                }

            }



        }

        public override float GetProgress()
        {
            // Fraction of the timeout used, e.g. 2.5 s of 5 gives 0.5; the clamp holds it at 1
            // after the deadline.
            return Mathf.Clamp01(timeElapsed / RequestTimeout);
        }

        public void onCreateRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
            byte result = eventObj.getResult();
            // Any result code other than success counts as a failure.
            if (result == com.shephertz.app42.gaming.multiplayer.client.WarpResponseResultCode.SUCCESS)
            {
                com.shephertz.app42.gaming.multiplayer.client.events.RoomData roomData = eventObj.getData();
                // RoomID is set before OnRoomCreated fires so nodes downstream can read it.
                setValue("RoomID", roomData.getId());
                Debug.Log("Created room: " + roomData.getId() + " / "
                        + roomData.getName());
                end();
                SyncVia("OnRoomCreated");
            }
            else
            {
                end();
                SyncVia("OnCreateFailed");
            }
        }

        /// <summary>
        /// These empty handlers satisfy the listener interface; this node reacts only to
        /// onCreateRoomDone.
        /// </summary>
        public void onDeleteRoomDone(com.shephertz.app42.gaming.multiplayer.client.events.RoomEvent eventObj)
        {
        }

        public void onGetAllRoomsDone(com.shephertz.app42.gaming.multiplayer.client.events.AllRoomsEvent eventObj)
        {
        }

        public void onGetLiveUserInfoDone(com.shephertz.app42.gaming.multiplayer.client.events.LiveUserInfoEvent eventObj)
        {
        }

        public void onGetOnlineUsersDone(com.shephertz.app42.gaming.multiplayer.client.events.AllUsersEvent eventObj)
        {
        }

        public void onSetCustomUserDataDone(com.shephertz.app42.gaming.multiplayer.client.events.LiveUserInfoEvent eventObj)
        {
        }

        public void onGetMatchedRoomsDone(com.shephertz.app42.gaming.multiplayer.client.events.MatchedRoomsEvent matchedRoomsEvent){
            
        }
    }
}
