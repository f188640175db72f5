/*
 * Adds one key-value pair to a room-data dictionary and passes the dictionary on through the
 * RoomData output. Several of these nodes can be chained this way to build up the data a room is
 * created with.
 */
using System.Collections.Generic;
using UnityEngine;

namespace flowgraph.nodes.warp
{
    [FlowgraphInput( "Sync", AnchorType.Default)]
    [FlowgraphInput( "Key", AnchorType.String)]
    [FlowgraphInput( "Value", AnchorType.String)]
    [FlowgraphInput( "RoomData", AnchorType.Other)]
    [FlowgraphOutput( "Sync", AnchorType.Default)]
    [FlowgraphOutput( "RoomData", AnchorType.Other)]
    [System.Serializable]
    public class CreateRoomData : Node
    {

        public CreateRoomData() : base()
        {
        }

        public void Sync()
        {
            Dictionary<string, object> dic = null;
            object dictionary = getInputValue("RoomData", null);
            // Anything other than a string-to-object dictionary, including an unconnected input,
            // starts a new dictionary.
            if (dictionary is Dictionary<string, object>)
            {
                dic = dictionary as Dictionary<string, object>;
            }
            else
            {
                dic = new Dictionary<string, object>();
            }
            string key = getInputString("Key", string.Empty);

            object value = getInputValue("Value", null);
            // Indexer assignment overwrites an existing key, so a repeated key does not throw.
            dic[key] = value;
            setValue("RoomData", dic);

            SyncVia("Sync");
        }
    }
}
