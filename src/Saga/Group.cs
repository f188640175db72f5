using System.Collections.Generic;
using System.Xml;

namespace Saga {
	/// <summary>
	/// A group of dialogs and groups, read from a group element holding dialog and group elements.
	/// </summary>
	public class Group : DialogItem {
		public readonly List<DialogItem> items = new List<DialogItem>();

		/// <summary>
		/// The item of that id in the group or below it, or null.
		/// </summary>
		public DialogItem findItem(string id) {
			foreach (DialogItem item in items) {
				DialogItem found = item.id == id ? item : item is Group ? ((Group)item).findItem(id) : null;
				if (found != null) return found;
			}
			return null;
		}

		public override void Read(XmlElement element, DialogController controller) {
			base.Read(element, controller);
			foreach (XmlNode node in element.ChildNodes) {
				XmlElement child = node as XmlElement;
				if (child == null) continue;
				DialogItem item = child.Name == "group" ? new Group() : new Dialog();
				item.group = this;
				item.Read(child, controller);
				items.Add(item);
			}
		}
	}
}
