// Stands in for the AppWarp multiplayer SDK's LiveRoomInfoEvent: a room's (or the lobby's) joined
// users and properties as they are now.
using System.Collections.Generic;

namespace com.shephertz.app42.gaming.multiplayer.client.events {
	public class LiveRoomInfoEvent : RoomEvent {
		readonly string[] joinedUsers;
		readonly Dictionary<string, object> properties;

		public LiveRoomInfoEvent(byte result, RoomData data, string[] joinedUsers, Dictionary<string, object> properties) : base(result, data) {
			this.joinedUsers = joinedUsers;
			this.properties = properties;
		}

		public string[] getJoinedUsers() {
			return joinedUsers;
		}

		public Dictionary<string, object> getProperties() {
			return properties;
		}
	}
}
