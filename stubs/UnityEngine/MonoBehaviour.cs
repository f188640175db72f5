// Stand-in for the game engine's MonoBehaviour: a script component. Start/Update, coroutines and
// Invoke timers are run by EngineLoop.Step.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time) {
			EngineLoop.Invoke(this, methodName, time);
		}
	}
}
