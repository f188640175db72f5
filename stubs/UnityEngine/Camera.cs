// Stand-in for the game engine's camera: nothing is rendered; it keeps its aspect ratio, viewport
// rect (screen fractions) and orthographic size.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float aspect = 16f / 9f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;
	}
}
