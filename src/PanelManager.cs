using System.Collections.Generic;

/// <summary>
/// The pop-up panels of the loaded scenes, by id.
/// </summary>
public static class PanelManager {
	static readonly List<PanelPopUpHelper> panels = new List<PanelPopUpHelper>();

	public static void register(PanelPopUpHelper panel) {
		panels.Add(panel);
	}

	public static void unregister(PanelPopUpHelper panel) {
		panels.Remove(panel);
	}

	/// <summary>
	/// The first panel with this id, or null.
	/// </summary>
	public static PanelPopUpHelper findAllDialogs(string id) {
		return panels.Find(p => p.popUpId == id);
	}

	public static void showAllDialogs(string id) {
		foreach (PanelPopUpHelper panel in panels.FindAll(p => p.popUpId == id)) panel.show();
	}

	public static void closeAllDialogs(string id) {
		foreach (PanelPopUpHelper panel in panels.FindAll(p => p.popUpId == id)) panel.hide();
	}
}
