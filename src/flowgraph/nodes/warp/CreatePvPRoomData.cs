/*
 * On Sync, builds a new dictionary with the invaderId and targetId input strings under those same
 * keys, stores it in RoomData and continues through Sync. Each Sync makes a new dictionary, so one
 * handed out earlier is not changed afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

namespace flowgraph.nodes.warp {
	[System.Serializable, FlowgraphOutput("RoomData", AnchorType.Other), FlowgraphInput("invaderId", AnchorType.String), FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("Sync", AnchorType.Default), FlowgraphInput("targetId", AnchorType.String)]
	public class CreatePvPRoomData : Node {

		public CreatePvPRoomData() {
		} 

		public void Sync() {
			Dictionary<string, object> roomData = new Dictionary<string, object>();
			
			roomData["invaderId"] = getInputString("invaderId");
			roomData["targetId"] = getInputString("targetId"); 
			
			setValue("RoomData", roomData);
			
			SyncVia("Sync");
		}
	}

}
