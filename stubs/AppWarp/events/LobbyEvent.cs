// Stands in for the AppWarp multiplayer SDK's LobbyEvent: the result of a lobby request.
namespace com.shephertz.app42.gaming.multiplayer.client.events {
	public class LobbyEvent {
		readonly byte result;

		public LobbyEvent(byte result) {
			this.result = result;
		}

		public byte getResult() {
			return result;
		}
	}
}
