// Stands in for the AppWarp multiplayer SDK's ConnectionRequestListener: answers to Connect and
// Disconnect.
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client.listener {
	public interface ConnectionRequestListener {
		void onConnectDone(ConnectEvent eventObj);
		void onDisconnectDone(ConnectEvent eventObj);
		void onInitUDPDone(byte resultCode);
	}
}
