// Stand-in for the App42 cloud SDK (outside code): the timer service; it answers the server's
// current time (UTC), at once, on the caller's thread.
namespace com.shephertz.app42.paas.sdk.csharp.timer {
	public class TimerService {
		internal TimerService() {
		}

		public void GetCurrentTime(App42CallBack callBack) {
			callBack.OnSuccess(new Timer { currentTime = System.DateTime.UtcNow });
		}
	}
}
