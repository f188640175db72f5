/*
 * Ends whatever node nodeToGo holds, then passes the signal on through its own Sync output.
 */
using UnityEngine;

namespace flowgraph.nodes.common {
	[System.Serializable, FlowgraphNode("Stop"), FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("Sync", AnchorType.Default)]
	public class Stop : Node {
		
		public Node nodeToGo;

		public Stop() {
		}
		
		public void Sync() {
			nodeToGo.end();
			SyncVia("Sync");
		}
	}
}
