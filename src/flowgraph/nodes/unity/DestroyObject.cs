/*
 * On Sync, destroys the GameObject held under Object after TimeToWait seconds, does nothing when
 * the value is not a GameObject, and always continues through Sync.
 */
using UnityEngine;

/**
 *  ComponentDestroy
 **/
namespace flowgraph.nodes.unity {
    [FlowgraphNode("DestroyObject"), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("Object", AnchorType.Other), FlowgraphOutput("Sync", AnchorType.Default)]
    public class DestroyObject : Node {
        
        public float TimeToWait = 0f;

        public DestroyObject() {
        }

        public void Sync() {
            GameObject gameObject = getValue("Object") as GameObject; 

            if (gameObject != null) {
                // Unity performs the destroy later, not inside this call: at the end of the frame
                // when TimeToWait is 0, otherwise after that many seconds.
                Object.Destroy(gameObject, TimeToWait);
            }

            SyncVia("Sync");
        }
    }
}
