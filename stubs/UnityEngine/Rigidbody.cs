// Stand-in for the game engine's 3D physics body: nothing is simulated; a velocity change adds to
// the velocity it keeps.
namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode) {
			velocity = velocity + force;
		}
	}
}
