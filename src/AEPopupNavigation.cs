using System.Collections.Generic;

/// <summary>
/// A stack of popups, each opened over the last: Push shows the popup of that id, Pull hides the
/// top one (back), Clear hides them all. The stack starts with root, when one is given.
/// </summary>
public class AEPopupNavigation {
	readonly List<AEPopup> stack = new List<AEPopup>();

	public AEPopupNavigation(AEPopup root) {
		if (root) stack.Add(root);
	}

	public void Push(string popupId) {
		AEPopup popup = AEPopup.GetPopUpByID(popupId);
		stack.Add(popup);
		popup.Show();
	}

	public void Pull() {
		if (stack.Count == 0) return;
		AEPopup top = stack[stack.Count - 1];
		stack.RemoveAt(stack.Count - 1);
		top.Hide();
	}

	public void Clear() {
		while (stack.Count > 0) Pull();
	}
}
