using System;
using System.Collections.Generic;
using System.Reflection;
using flowgraph.nodes.common;

namespace flowgraph {
	/// <summary>
	/// Base of every flowgraph node. Its anchors come from the FlowgraphInput/FlowgraphOutput
	/// attributes (and a Template's own lists). Firing an output runs, at once, the method named
	/// after each linked input; an input reads its linked output through the upstream node's
	/// getValue when it is asked for.
	/// </summary>
	[Serializable]
	public class Node {
		/// <summary>
		/// The per-instance title, set by the designer.
		/// </summary>
		public string title;

		[NonSerialized]
		List<InputAnchor> inputs;
		[NonSerialized]
		List<OutputAnchor> outputs;

		public Node() {
		}

		public bool isRunning { get; private set; }

		/// <summary>
		/// Nodes that accept events get the graph's OnPause, OnResume, OnQuit, OnEnable and
		/// OnDisable through their outputs of those names.
		/// </summary>
		public bool acceptsEvents { get; protected set; }

		public virtual string Title {
			get {
				if (!string.IsNullOrEmpty(title)) return title;
				FlowgraphNodeAttribute attribute = (FlowgraphNodeAttribute)Attribute.GetCustomAttribute(GetType(), typeof(FlowgraphNodeAttribute));
				return attribute != null ? attribute.displayName : GetType().Name;
			}
		}

		void BuildAnchors() {
			if (inputs != null) return;
			inputs = new List<InputAnchor>();
			outputs = new List<OutputAnchor>();
			foreach (FlowgraphInputAttribute a in GetType().GetCustomAttributes(typeof(FlowgraphInputAttribute), true)) {
				inputs.Add(new InputAnchor(this, a.name, a.type));
			}
			foreach (FlowgraphOutputAttribute a in GetType().GetCustomAttributes(typeof(FlowgraphOutputAttribute), true)) {
				outputs.Add(new OutputAnchor(this, a.name, a.type));
			}
			Template template = this as Template;
			if (template != null) {
				for (int i = 0; i < template.tempInputs.Count; i++) {
					inputs.Add(new InputAnchor(this, template.tempInputs[i], template.tempInputTypes[i]));
				}
				for (int i = 0; i < template.tempOutputs.Count; i++) {
					outputs.Add(new OutputAnchor(this, template.tempOutputs[i], template.tempOutputTypes[i]));
				}
			}
		}

		public InputAnchor getInput(string name) {
			BuildAnchors();
			return inputs.Find(a => a.title == name);
		}

		public OutputAnchor getOutputByTitle(string title) {
			BuildAnchors();
			return outputs.Find(a => a.title == title);
		}

		/// <summary>
		/// Runs, before it returns, the method named after each input linked to this output. An
		/// undeclared output or a missing method does nothing.
		/// </summary>
		public void SyncVia(string outputName) {
			OutputAnchor output = getOutputByTitle(outputName);
			if (output == null) return;
			foreach (InputAnchor input in output.links.ToArray()) {
				input.node.Run(input.title);
			}
		}

		void Run(string methodName) {
			MethodInfo method = null;
			for (Type t = GetType(); t != null && method == null; t = t.BaseType) {
				method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>
		/// The value of an output of this node, or else of its input of that name.
		/// </summary>
		public virtual object getValue(string name) {
			OutputAnchor output = getOutputByTitle(name);
			return output != null ? output.Value : getInputValue(name);
		}

		public virtual void setValue(string outputTitle, object value) {
			OutputAnchor output = getOutputByTitle(outputTitle);
			if (output != null) output.Value = value;
		}

		/// <summary>
		/// The value of the output linked to this input, or def when nothing is linked.
		/// </summary>
		public object getInputValue(string name, object def = null) {
			InputAnchor input = getInput(name);
			if (input == null || input.link == null) return def;
			return input.link.node.getValue(input.link.title);
		}

		public string getInputString(string name, string def = null) {
			object value = getInputValue(name);
			return value != null ? value.ToString() : def;
		}

		public int getInputInt(string name, int def) {
			object value = getInputValue(name);
			return value != null ? Convert.ToInt32(value) : def;
		}

		public bool hasInput(string name) {
			InputAnchor input = getInput(name);
			return input != null && input.link != null;
		}

		public virtual void init() {
		}

		public virtual void OnStarted() {
		}

		public virtual void start() {
			isRunning = true;
		}

		public virtual void end() {
			isRunning = false;
		}

		public virtual void update(float dt) {
		}

		/// <summary>
		/// Negative infinity means nothing to report.
		/// </summary>
		public virtual float GetProgress() {
			return float.NegativeInfinity;
		}
	}
}
