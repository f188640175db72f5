/*
 * On Sync, loads the prefab whose Resources path comes from the Prefab input, instantiates a copy,
 * stores it in Object and fires OnSpawned.
 */
using UnityEngine;

namespace flowgraph.nodes.unity {
    [FlowgraphNode("Spawn"), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("Prefab", AnchorType.String), FlowgraphOutput("OnSpawned", AnchorType.Event), FlowgraphOutput("Object", AnchorType.Other)]
	public class SpawnObject : Node {

		public SpawnObject() {
		}

		public void Sync() {
			setValue("Object", Object.Instantiate(Resources.Load<GameObject>(getInputString("Prefab"))));
			SyncVia("OnSpawned");
		}

	}
}
