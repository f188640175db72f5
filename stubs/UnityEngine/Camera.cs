// Stand-in for the game engine's camera: nothing is rendered.
namespace UnityEngine {
	public class Camera : Behaviour {
	}
}
