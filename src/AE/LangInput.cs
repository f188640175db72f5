namespace AE {
	/// <summary>
	/// What a language download asks for: the languages and the date of the strings already held.
	/// </summary>
	public class LangInput {
		public int[] langs;
		public string lastDate;

		public LangInput(int[] langs, string lastDate) {
			this.langs = langs;
			this.lastDate = lastDate;
		}
	}
}
