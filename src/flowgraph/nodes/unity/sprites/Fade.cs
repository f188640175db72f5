/*
 * Sync gets the SpriteRenderer of the given GameObject, sets it to startColor and starts. Each
 * update while running then blends linearly towards endColor over Time seconds, sets endColor
 * exactly and fires OnFinished. With no object or renderer, OnFinished fires at once. timeElapsed
 * and spriteRenderer hold the state of one run and are not serialized.
 */
using UnityEngine;

namespace flowgraph.nodes.unity.sprites {
    [System.Serializable, FlowgraphNode("Fade"), FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("SpriteRenderer", AnchorType.Other), FlowgraphOutput("OnFinished", AnchorType.Event)]
	public class Fade : Node {

		public Color startColor;
		public Color endColor;
		public float Time;
		
        [System.NonSerialized, HideInInspector]
        public float timeElapsed = 0f;
        
        [System.NonSerialized, HideInInspector]
        public SpriteRenderer spriteRenderer = null;
        
		public Fade() {
 
		}

		public void Sync() {
			GameObject gameObject = getInputValue("SpriteRenderer") as GameObject; 

			if (gameObject != null) {
				spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
				if (spriteRenderer != null) {
					this.spriteRenderer.color = startColor;
					// Returns without firing OnFinished, which update fires when the fade
					// completes.
					start();
					return;
				}
			}

			SyncVia("OnFinished");
		}

		public override void start() {
			base.start();
			// Resets the clock so a fade started again runs its full length.
			timeElapsed = 0f;
		}
		
		public override void end() {
			base.end();
		}
		
		public override void update(float dt) {
			base.update(dt);

			if (isRunning) {
				timeElapsed += dt;
				// With Time 2 and 0.5 seconds elapsed, progress is 0.25, a quarter of the way from
				// startColor to endColor.
				float progress = Mathf.Clamp01(timeElapsed/Time);
				spriteRenderer.color = Color.Lerp(startColor, endColor, progress);
				if (timeElapsed >= Time) {
					spriteRenderer.color = endColor;
					// end comes before OnFinished, so a node triggered by it can start this fade
					// again without it being cut short.
					end();
					SyncVia("OnFinished");
				}
			}
		}

		public override float GetProgress()
		{
			if (isRunning) {
				return Mathf.Clamp01(timeElapsed/Time);
			}
			return float.PositiveInfinity;
		}
	}
}
