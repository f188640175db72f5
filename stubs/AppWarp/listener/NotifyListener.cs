// Stands in for the AppWarp multiplayer SDK's NotifyListener: notifications of what happens in the
// rooms and the lobby this client subscribed to.
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client.listener {
	public interface NotifyListener {
		void onRoomCreated(RoomData eventObj);
		void onRoomDestroyed(RoomData eventObj);
		void onUserLeftRoom(RoomData eventObj, string username);
		void onUserJoinedRoom(RoomData eventObj, string username);
		void onUserLeftLobby(LobbyData eventObj, string username);
		void onUserJoinedLobby(LobbyData eventObj, string username);
		void onUserPaused(string locid, bool isLobby, string username);
		void onUserResumed(string locid, bool isLobby, string username);
		void onChatReceived(ChatEvent eventObj);
		void onUpdatePeersReceived(UpdateEvent eventObj);
		void onUserChangeRoomProperty(RoomData roomData, string sender, Dictionary<string, object> properties, Dictionary<string, string> lockedPropertiesTable);
		void onPrivateChatReceived(string sender, string message);
		void onMoveCompleted(MoveEvent moveEvent);
		void onGameStarted(string sender, string roomId, string nextTurn);
		void onGameStopped(string sender, string roomId);
		void onPrivateUpdateReceived(string sender, byte[] update, bool fromUdp);
		void onNextTurnRequest(string lastTurn);
	}
}
