// Stands in for the AppWarp multiplayer SDK's RoomData: a room's id, name and owner.
namespace com.shephertz.app42.gaming.multiplayer.client.events {
	public class RoomData {
		readonly string id, name, owner;

		public RoomData(string id, string name, string owner) {
			this.id = id;
			this.name = name;
			this.owner = owner;
		}

		public string getId() {
			return id;
		}

		public string getName() {
			return name;
		}

		public string getRoomOwner() {
			return owner;
		}
	}
}
