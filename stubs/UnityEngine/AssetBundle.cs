// Stand-in for the game engine's asset bundle: named after its file; nothing in it is read here.
// Unload frees it, after which it compares equal to null.
namespace UnityEngine {
	public class AssetBundle : Object {
		public void Unload(bool unloadAllLoadedObjects) {
			DestroyNow();
		}
	}
}
