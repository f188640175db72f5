/// <summary>
/// The game's localised texts: the text of a string id from the text table, or the id itself when
/// the table has none.
/// </summary>
public static class LocalLang {
	public static string findTextWithStringId(string id) {
		return LanguageAsset.Instance.findText(id) ?? id;
	}
}
