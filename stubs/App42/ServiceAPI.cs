// Stand-in for the App42 cloud SDK (outside code): the entry point that builds the services for
// an app's keys. The services work on the in-process document store (DocumentStore).
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.timer;

namespace com.shephertz.app42.paas.sdk.csharp {
	public class ServiceAPI {
		public ServiceAPI(string apiKey, string secretKey) {
		}

		public StorageService BuildStorageService() {
			return new StorageService();
		}

		public TimerService BuildTimerService() {
			return new TimerService();
		}
	}
}
