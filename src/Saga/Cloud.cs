using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.timer;

namespace Saga {
	/// <summary>
	/// The App42 cloud connection: its storage and timer services, built once for the app's keys,
	/// on first use.
	/// </summary>
	public static class Cloud {
		public static StorageService storageService;
		public static TimerService timerService;
		static string database;

		static Cloud() {
			initialize("game_db", "YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
		}

		public static bool IsInitialized() {
			return database != null;
		}

		public static void initialize(string db, string apiKey, string secretKey) {
			ServiceAPI api = new ServiceAPI(apiKey, secretKey);
			storageService = api.BuildStorageService();
			timerService = api.BuildTimerService();
			database = db;
		}
	}
}
