/*
 * On Sync, stores the data input's ToString text in result, or an empty string when the input is
 * null, then continues through Sync.
 */
using UnityEngine;

namespace flowgraph.nodes.common {
	[System.Serializable, FlowgraphOutput("result", AnchorType.String), FlowgraphInput("data", AnchorType.Other), FlowgraphOutput("Sync", AnchorType.Default), FlowgraphInput("Sync", AnchorType.Default)]
	public class ToString : Node {

		public ToString() {
		}

		public void Sync() {
			object val = getInputValue("data");
			string result = val != null ? val.ToString() : string.Empty; 
			setValue("result", result); 
			SyncVia("Sync");
		}
	}
}
