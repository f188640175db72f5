using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Saga {
	/// <summary>
	/// Plays the dialogs of a dialog tree (read from XML, the root element being the main group):
	/// each frame the action playing in each dialog is updated; an action that is done passes on to
	/// the next one. Dialogs and groups are enabled and disabled by id.
	/// </summary>
	public class DialogController : MonoBehaviour {
		public Group mainGroup = new Group();
		/// <summary>
		/// The dialog tree's XML, as the scene gives it; read when the controller wakes.
		/// </summary>
		public string dialogXml;
		readonly List<Dialog> playing = new List<Dialog>();

		void Awake() {
			if (!string.IsNullOrEmpty(dialogXml)) Load(dialogXml);
		}

		public void Load(string xml) {
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			mainGroup = new Group();
			mainGroup.Read(document.DocumentElement, this);
		}

		public Dialog findDialogById(string id) {
			return mainGroup.findItem(id) as Dialog;
		}

		/// <summary>
		/// Enables the dialog and, when evaluate is set, plays it at once if it may.
		/// </summary>
		public void enableDialog(Dialog dialog, bool evaluate) {
			dialog.enabled = true;
			if (evaluate) this.evaluate(dialog);
		}

		public void disableDialog(Dialog dialog) {
			dialog.enabled = false;
		}

		public void enableGroup(Group group) {
			group.enabled = true;
		}

		public void disableGroup(Group group) {
			group.enabled = false;
		}

		/// <summary>
		/// Plays the dialog when it and its groups are enabled and it is not playing already.
		/// </summary>
		public bool evaluate(Dialog dialog) {
			if (!dialog.isEnabled || dialog.current != null) return false;
			if (!playing.Contains(dialog)) playing.Add(dialog);
			dialog.play();
			return true;
		}

		public void OnDialogActionDone(IDialogAction action) {
			if (action.dialog.current == action) action.dialog.advance();
		}

		void Update() {
			playing.RemoveAll(d => d.current == null);
			foreach (Dialog dialog in playing.ToArray()) {
				if (dialog.current != null) dialog.current.Update(Time.deltaTime);
			}
		}
	}
}
