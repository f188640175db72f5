// Stand-in for the game engine's 2D physics body: nothing is simulated; an impulse changes the
// velocity it keeps (mass 1).
namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce(Vector2 force, ForceMode2D mode) {
			velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
		}
	}
}
