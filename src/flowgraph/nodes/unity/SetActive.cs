/*
 * Control continues through Sync only when Object holds a GameObject; for any other value nothing
 * is changed and the flow stops at this node.
 */
using UnityEngine;

/**
 * Sets a game object active or inactive
 **/
namespace flowgraph.nodes.unity {
	[FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("Object", AnchorType.Other), FlowgraphOutput("Sync", AnchorType.Default), FlowgraphNode("SetActive")]
	public class SetActive : Node {

		public bool Active = true;

		public SetActive() {
		}

		public void Sync() {
			GameObject gameObject  = getInputValue("Object") as GameObject;

            if (gameObject != null) {
            	gameObject.SetActive(Active);
                SyncVia("Sync");
            }

		}
	}
}
