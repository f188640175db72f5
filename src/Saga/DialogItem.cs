using System.Xml;

namespace Saga {
	/// <summary>
	/// An item of the dialog tree (a dialog or a group), found by its id. It may play only while it
	/// and every group above it are enabled.
	/// </summary>
	public class DialogItem {
		public string id;
		public bool enabled = true;
		public Group group;

		public bool isEnabled {
			get { return enabled && (group == null || group.isEnabled); }
		}

		/// <summary>
		/// Reads the id and the enabled attribute (true when missing).
		/// </summary>
		public virtual void Read(XmlElement element, DialogController controller) {
			id = element.GetAttribute("id");
			enabled = Saga.Utils.Convert.toBool(element.GetAttribute("enabled"), true);
		}
	}
}
