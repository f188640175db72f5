// Stand-in for the game engine's sprite asset: nothing is drawn; it is known by its name.
namespace UnityEngine {
	public class Sprite : Object {
	}
}
