// Stand-in for the App42 cloud SDK (outside code): the answer of a call (the stand-in reports
// failures through OnException, so every answer is a success); a count answers with the number of
// records.
namespace com.shephertz.app42.paas.sdk.csharp {
	public class App42Response {
		internal int totalRecords;

		public bool IsResponseSuccess() {
			return true;
		}

		public int GetTotalRecords() {
			return totalRecords;
		}
	}
}
