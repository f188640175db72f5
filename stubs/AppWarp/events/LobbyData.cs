// Stands in for the AppWarp multiplayer SDK's LobbyData; the nodes take it only as a parameter and
// read nothing from it.
namespace com.shephertz.app42.gaming.multiplayer.client.events {
	public class LobbyData {
	}
}
