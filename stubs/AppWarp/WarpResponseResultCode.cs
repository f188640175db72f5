// Stands in for the AppWarp multiplayer SDK's result codes (the SDK's values); only the codes
// the stand-in answers with.
namespace com.shephertz.app42.gaming.multiplayer.client {
	public static class WarpResponseResultCode {
		public const byte SUCCESS = 0;
		public const byte RESOURCE_NOT_FOUND = 2;
		public const byte BAD_REQUEST = 4;
		public const byte CONNECTION_ERROR = 5;
	}
}
