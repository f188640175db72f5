// Stands in for the AppWarp multiplayer SDK's ConnectEvent: the result of a connect or disconnect.
namespace com.shephertz.app42.gaming.multiplayer.client.events {
	public class ConnectEvent {
		readonly byte result;

		public ConnectEvent(byte result) {
			this.result = result;
		}

		public byte getResult() {
			return result;
		}
	}
}
