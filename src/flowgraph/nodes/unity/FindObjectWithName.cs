/*
 * On Sync, finds a GameObject by Name with GameObject.Find, which sees only active objects. It
 * then stores the object in Object and fires On Found, or fires On not Found.
 */
using UnityEngine;

/**
 * ComponentFindWithName
 **/
namespace flowgraph.nodes.unity {
    [FlowgraphNode("FindObjectWithName"), 
        FlowgraphInput("Sync", AnchorType.Default), 
        FlowgraphOutput("Object", AnchorType.Other),
        FlowgraphOutput("On Found", AnchorType.Event),
        FlowgraphOutput("On not Found", AnchorType.Event)]
    public class FindObjectWithName : Node {

        public string Name;

        public FindObjectWithName() {
        }

        public void Sync() {
            GameObject gameObject = GameObject.Find(Name);
            
            if (gameObject != null) {
                // Object is only written on success, so after a miss it still holds the result of
                // any earlier lookup.
                getOutputByTitle("Object").Value = gameObject;
                SyncVia("On Found");
            } else {
                SyncVia("On not Found");
            }
        }
    }
}
