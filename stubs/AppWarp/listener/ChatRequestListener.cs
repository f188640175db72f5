// Stands in for the AppWarp multiplayer SDK's ChatRequestListener: answers to SendChat and
// sendPrivateChat.
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client.listener {
	public interface ChatRequestListener {
		void onSendChatDone(byte result);
		void onSendPrivateChatDone(byte result);
	}
}
