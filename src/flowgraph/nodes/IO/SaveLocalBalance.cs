/*
 * Graph node declaring a Sync input and OnSuccess and OnFailed event outputs; its Sync handler
 * does nothing and fires no output.
 */
using flowgraph;
using InitializationPhasing;
using Saga;
using System;
using UnityEngine;

namespace flowgraph.nodes.IO {
	[Serializable, FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("OnSuccess", AnchorType.Event), FlowgraphOutput("OnFailed", AnchorType.Event)]
	public class SaveLocalBalance : Node {
		public void Sync() {
		}
	}
}
