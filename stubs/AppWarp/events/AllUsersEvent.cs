// Stands in for the AppWarp multiplayer SDK's AllUsersEvent: the users online.
namespace com.shephertz.app42.gaming.multiplayer.client.events {
	public class AllUsersEvent {
		readonly byte result;
		readonly string[] userNames;

		public AllUsersEvent(byte result, string[] userNames) {
			this.result = result;
			this.userNames = userNames;
		}

		public byte getResult() {
			return result;
		}

		public string[] getUserNames() {
			return userNames;
		}
	}
}
