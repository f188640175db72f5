/*
 * On Sync, finds one active GameObject with Tag, stores it in Object and fires On Found, or fires
 * On not Found.
 */
using UnityEngine;

/**
 * ComponentFindWithTag
 **/
namespace flowgraph.nodes.unity {
    [FlowgraphNode("FindObjectWithTag"), 
        FlowgraphInput("Sync", AnchorType.Default), 
        FlowgraphOutput("Object", AnchorType.Other),
        FlowgraphOutput("On Found", AnchorType.Event),
        FlowgraphOutput("On not Found", AnchorType.Event)]
    public class FindObjectWithTag : Node {

        public string Tag;

        public FindObjectWithTag() {
        }

        public void Sync() {
            // Unity throws here, rather than returning null, when Tag is not defined in the
            // project.
            GameObject gameObject = GameObject.FindGameObjectWithTag(Tag);

            if (gameObject != null) {
                getOutputByTitle("Object").Value = gameObject;
                SyncVia("On Found");
            } else {
                SyncVia("On not Found");
            }
        }
    }
}
