using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Saga {
	/// <summary>
	/// A scripted dialog: actions played one after another, each read from a child element (delay,
	/// trigger or message). An action is skipped when a roll fails its probability.
	/// </summary>
	public class Dialog : DialogItem {
		public DialogController controller;
		public readonly List<IDialogAction> actions = new List<IDialogAction>();

		/// <summary>
		/// The action playing, null when the dialog is not playing.
		/// </summary>
		public IDialogAction current;
		int next;

		public override void Read(XmlElement element, DialogController controller) {
			base.Read(element, controller);
			this.controller = controller;
			foreach (XmlNode node in element.ChildNodes) {
				XmlElement child = node as XmlElement;
				if (child == null) continue;
				IDialogAction action = child.Name == "delay" ? new DialogActionDelay() : child.Name == "trigger" ? new DialogActionTrigger() : child.Name == "message" ? new IDialogActionMessage() : null;
				if (action == null) throw new System.NotSupportedException("Unknown dialog action: " + child.Name);
				action.dialog = this;
				action.Read(child);
				actions.Add(action);
			}
		}

		internal void play() {
			next = 0;
			advance();
		}

		/// <summary>
		/// Starts the next action that passes its roll; after the last one the dialog stops.
		/// </summary>
		internal void advance() {
			while (next < actions.Count) {
				IDialogAction action = actions[next++];
				if (Random.value >= action.probability) continue;
				current = action;
				action.Start();
				return;
			}
			current = null;
		}
	}
}
