// Stands in for the AppWarp multiplayer SDK's LobbyRequestListener: answers to JoinLobby,
// SubscribeLobby and GetLiveLobbyInfo.
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client.listener {
	public interface LobbyRequestListener {
		void onJoinLobbyDone(LobbyEvent eventObj);
		void onSubscribeLobbyDone(LobbyEvent eventObj);
		void onUnSubscribeLobbyDone(LobbyEvent eventObj);
		void onLeaveLobbyDone(LobbyEvent eventObj);
		void onGetLiveLobbyInfoDone(LiveRoomInfoEvent eventObj);
	}
}
