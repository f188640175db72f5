// Stand-in for the game engine's camera: nothing is rendered; it keeps its aspect ratio.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float aspect = 16f / 9f;
	}
}
