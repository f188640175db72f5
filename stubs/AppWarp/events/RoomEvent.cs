// Stands in for the AppWarp multiplayer SDK's RoomEvent: the result of a room request and the room
// it was about (null when there is no such room).
namespace com.shephertz.app42.gaming.multiplayer.client.events {
	public class RoomEvent {
		readonly byte result;
		readonly RoomData data;

		public RoomEvent(byte result, RoomData data) {
			this.result = result;
			this.data = data;
		}

		public byte getResult() {
			return result;
		}

		public RoomData getData() {
			return data;
		}
	}
}
