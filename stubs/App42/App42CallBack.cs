// Stand-in for the App42 cloud SDK (outside code): the callback of every App42 call. The stand-in
// calls exactly one of the two, at once, on the caller's thread.
namespace com.shephertz.app42.paas.sdk.csharp {
	public interface App42CallBack {
		void OnSuccess(object response);
		void OnException(System.Exception ex);
	}
}
