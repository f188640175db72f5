// Stands in for the AppWarp multiplayer SDK's message and command namespaces: the nodes import
// them and take nothing from them.
namespace com.shephertz.app42.gaming.multiplayer.client.message {
	internal static class Namespace {
	}
}

namespace com.shephertz.app42.gaming.multiplayer.client.command {
	internal static class Namespace {
	}
}
