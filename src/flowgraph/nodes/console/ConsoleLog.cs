/*
 * On Sync, writes the text input to the game console through GameConsole.Log, then passes control
 * on through Sync.
 */
using UnityEngine;

/**
 * Generates a unity log.
 **/
namespace flowgraph.nodes.console {
	[System.Serializable, FlowgraphNode("Log"), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("text", AnchorType.String), FlowgraphOutput("Sync", AnchorType.Default)]
	public class ConsoleLog : Node {

		public ConsoleLog() {
		}
		
		public void Sync() {
		    GameConsole.Log(getInputString("text"));
		    SyncVia("Sync");
		}
	}
}
