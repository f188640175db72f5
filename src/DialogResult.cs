/// <summary>
/// The button a dialog was closed with.
/// </summary>
public enum DialogResult {
	Ok,
	Cancel
}
