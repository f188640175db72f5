// Stands in for the AppWarp multiplayer SDK's ChatEvent: a chat message, its sender and where it
// was sent (the room's id, or the lobby, whose id is null here).
namespace com.shephertz.app42.gaming.multiplayer.client.events {
	public class ChatEvent {
		readonly string sender, message, locationId;
		readonly bool lobby;

		public ChatEvent(string sender, string message, string locationId, bool lobby) {
			this.sender = sender;
			this.message = message;
			this.locationId = locationId;
			this.lobby = lobby;
		}

		public string getSender() {
			return sender;
		}

		public string getMessage() {
			return message;
		}

		public string getLocationId() {
			return locationId;
		}

		public bool isLocationLobby() {
			return lobby;
		}
	}
}
