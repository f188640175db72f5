// Stands in for the AppWarp multiplayer SDK's RoomRequestListener: answers to JoinRoom,
// SubscribeRoom and GetLiveRoomInfo.
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client.listener {
	public interface RoomRequestListener {
		void onSubscribeRoomDone(RoomEvent eventObj);
		void onUnSubscribeRoomDone(RoomEvent eventObj);
		void onJoinRoomDone(RoomEvent eventObj);
		void onLeaveRoomDone(RoomEvent eventObj);
		void onGetLiveRoomInfoDone(LiveRoomInfoEvent eventObj);
		void onSetCustomRoomDataDone(LiveRoomInfoEvent eventObj);
		void onUpdatePropertyDone(LiveRoomInfoEvent lifeLiveRoomInfoEvent);
		void onLockPropertiesDone(byte result);
		void onUnlockPropertiesDone(byte result);
	}
}
