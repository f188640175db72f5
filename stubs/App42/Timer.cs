// Stand-in for the App42 cloud SDK (outside code): the timer service's answer.
namespace com.shephertz.app42.paas.sdk.csharp.timer {
	public class Timer : App42Response {
		internal System.DateTime currentTime;

		public System.DateTime GetCurrentTime() {
			return currentTime;
		}
	}
}
