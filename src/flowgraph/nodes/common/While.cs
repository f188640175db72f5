using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace flowgraph.nodes.common {

	[System.Serializable, FlowgraphNode("While"), 
		FlowgraphInput("Sync", AnchorType.Default), 
		FlowgraphInput("Increment", AnchorType.Function),
		FlowgraphInput("Array", AnchorType.Array), 
		FlowgraphOutput("Index", AnchorType.Integer),
		FlowgraphOutput("Item", AnchorType.Other),
		FlowgraphOutput("Length", AnchorType.Integer),
		FlowgraphOutput("OnStep", AnchorType.Event),
		FlowgraphOutput("OnFinished", AnchorType.Default)]
	public class While : Node {

		private int totalElements = 0;
		private int currentElement = 0;
		private object[] items = null;

		public While() {
		}

		/// <summary>
		/// Resets both counters first, so a second Sync restarts from index zero.
		/// </summary>
		public void Sync() {
			currentElement = 0;
			totalElements = 0;
			object val = getValue("Array");

			if (val != null) { 
				System.Array array = val as System.Array;
				// Boxes every element into an object array, so arrays of value types work too.
				items = array.OfType<object>().ToArray();
				totalElements = items.Length;
			}

			setValue("Length", totalElements);

			// An empty or missing array skips OnStep and goes straight to end, which fires
			// OnFinished.
			if (totalElements > 0) {
				start();
				Increment();
			} else {
				end();
			}
		}

		public override void start() {
			base.start();
		}

		public override void end() {
			base.end();
			// Every end, including the empty case, reports OnFinished.
			SyncVia("OnFinished");
		}

		/// <summary>
		/// Emits one element; the index advances before OnStep, so an Increment fired from OnStep
		/// emits the next element, and end fires once, after the last item is handled. An
		/// Increment that arrives once the loop has ended or emitted every item does nothing.
		/// </summary>
		private void Increment() {
			if (!isRunning || currentElement >= totalElements) return;
			setValue("Item", items[currentElement]);
			setValue("Index", currentElement);
			currentElement++;
			SyncVia("OnStep");
			if (currentElement >= totalElements && isRunning) {
				end();
			}
		}

		public override float GetProgress() {
			if (isRunning && totalElements > 0) {
				// Example: after 3 of 4 items the progress is 3/4 = 0.75.
				return Mathf.Clamp01(Mathf.Round(currentElement)/Mathf.Round(totalElements));
			}
			return float.NegativeInfinity;
		}
	}
}
