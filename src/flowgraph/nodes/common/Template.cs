/*
 * Keeps hidden lists of input and output names, each beside a list of anchor types, and reports
 * its stored title field as its title; it has no Sync handler.
 */
using UnityEngine;
using System.Collections.Generic;

namespace flowgraph.nodes.common {
	[System.Serializable]
	public class Template : Node {
		
		[HideInInspector]
		public List<string> tempInputs = new List<string>();
		[HideInInspector]
		public List<AnchorType> tempInputTypes = new List<AnchorType>();
		[HideInInspector]
		public List<string> tempOutputs = new List<string>();
		[HideInInspector]
		public List<AnchorType> tempOutputTypes = new List<AnchorType>();

		public Template() {
		}
		
		public override string Title {
			get { return title; }
		}
	}
}
