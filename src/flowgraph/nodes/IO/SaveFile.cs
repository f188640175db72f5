/*
 * Graph node that, on Sync, writes the string on its Text input to the file named by fileName in
 * non-binary mode, then fires OnSuccess.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using System;
using UnityEngine;

namespace flowgraph.nodes.IO {
    [Serializable, FlowgraphOutput("OnFailed", AnchorType.Event), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("Text", AnchorType.String)]
	public class SaveFile : Node {
		
		public string fileName = string.Empty;

        public void Sync() {
			UnityFile.SaveFile(fileName, this.getInputString("Text", null), false);
			this.SyncVia("OnSuccess");
		}
	}
}
