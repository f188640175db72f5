using System.Collections.Generic;

/// <summary>
/// The game's text table: the text of each string id.
/// </summary>
public class LanguageAsset {
	public static readonly LanguageAsset Instance = new LanguageAsset();
	readonly Dictionary<string, string> texts = new Dictionary<string, string>();

	/// <summary>
	/// The text of the string id, or null.
	/// </summary>
	public string findText(string id) {
		string text;
		return texts.TryGetValue(id, out text) ? text : null;
	}

	/// <summary>
	/// Takes the texts of these string ids, in place of older ones.
	/// </summary>
	public void AddTexts(IDictionary<string, string> strings) {
		foreach (KeyValuePair<string, string> entry in strings) texts[entry.Key] = entry.Value;
	}

	/// <summary>
	/// The id of the string with this text, or null.
	/// </summary>
	public string findId(string text) {
		foreach (KeyValuePair<string, string> entry in texts) {
			if (entry.Value == text) return entry.Key;
		}
		return null;
	}
}
