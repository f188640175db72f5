using System.Collections.Generic;
using UnityEngine;

namespace flowgraph {
	/// <summary>
	/// The engine behaviour that holds a graph's nodes and runs them: at its start init() then
	/// OnStarted() on every node, then update(dt) on every node each frame. The host's pause,
	/// resume, quit, enable and disable reach the nodes that accept events.
	/// </summary>
	public class Flowgraph : MonoBehaviour {
		public List<Node> nodes = new List<Node>();

		public T AddNode<T>(T node) where T : Node {
			nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Links an output of one node to an input of another. An input may be linked from several
		/// outputs: each of them fires it, and its value is read from the last one linked.
		/// </summary>
		public void Link(Node from, string output, Node to, string input) {
			InputAnchor anchor = to.getInput(input);
			anchor.link = from.getOutputByTitle(output);
			anchor.link.links.Add(anchor);
		}

		public bool isRunning {
			get { return nodes.Exists(n => n.isRunning); }
		}

		void Start() {
			foreach (Node node in nodes.ToArray()) node.init();
			foreach (Node node in nodes.ToArray()) node.OnStarted();
		}

		/// <summary>
		/// A node started during this frame's updates is first updated in the next frame.
		/// </summary>
		void Update() {
			Node[] frame = nodes.ToArray();
			bool[] wasRunning = System.Array.ConvertAll(frame, n => n.isRunning);
			for (int i = 0; i < frame.Length; i++) {
				if (wasRunning[i] || !frame[i].isRunning) frame[i].update(Time.deltaTime);
			}
		}

		void OnApplicationPause(bool paused) {
			SendEvent(paused ? "OnPause" : "OnResume");
		}

		void OnApplicationQuit() {
			SendEvent("OnQuit");
		}

		void OnEnable() {
			SendEvent("OnEnable");
		}

		void OnDisable() {
			SendEvent("OnDisable");
		}

		void SendEvent(string name) {
			foreach (Node node in nodes.ToArray()) {
				if (node.acceptsEvents) node.SyncVia(name);
			}
		}
	}
}
