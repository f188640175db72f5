// Stand-in for the game engine's ScriptableObject: a data asset.
namespace UnityEngine {
	public class ScriptableObject : Object {
	}
}
