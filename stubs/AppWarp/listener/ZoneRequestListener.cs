// Stands in for the AppWarp multiplayer SDK's ZoneRequestListener: answers to GetOnlineUsers and
// CreateRoom.
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client.listener {
	public interface ZoneRequestListener {
		void onDeleteRoomDone(RoomEvent eventObj);
		void onGetAllRoomsDone(AllRoomsEvent eventObj);
		void onCreateRoomDone(RoomEvent eventObj);
		void onGetOnlineUsersDone(AllUsersEvent eventObj);
		void onGetLiveUserInfoDone(LiveUserInfoEvent eventObj);
		void onSetCustomUserDataDone(LiveUserInfoEvent eventObj);
		void onGetMatchedRoomsDone(MatchedRoomsEvent matchedRoomsEvent);
	}
}
