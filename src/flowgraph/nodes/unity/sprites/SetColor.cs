/*
 * On Sync, applies color to the SpriteRenderer on the given GameObject and logs a warning when the
 * object or its renderer is missing.
 */
using UnityEngine;

namespace flowgraph.nodes.unity.sprites {
    [FlowgraphNode("SetColor"), FlowgraphInput("SpriteRenderer", AnchorType.Other), FlowgraphInput("Sync", AnchorType.Default), FlowgraphOutput("Sync", AnchorType.Default)]
	public class SetColor : Node {

		public Color color;

		public SetColor() {
		}

		public void Sync() {
			GameObject gameObject = getInputValue("SpriteRenderer") as GameObject;

			if (gameObject != null) {
				SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
				if (renderer != null) {
					renderer.color = color;
				} else {
					Debug.LogWarning("Node SetColor didn't find your renderer!");
				}
			} else {
				Debug.LogWarning("Node SetColor didn't find your gameObject!");
			}
			// Reached on every path, so a missing target still lets the flow continue.
			SyncVia("Sync");
		}
	}
}
