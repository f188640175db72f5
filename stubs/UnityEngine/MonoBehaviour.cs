// Stand-in for the game engine's MonoBehaviour: a script component. Start/Update, coroutines
// (started from an IEnumerator or by method name) and Invoke timers are run by EngineLoop.Step.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return EngineLoop.StartCoroutine(this, routine);
		}

		/// <summary>Starts the coroutine method of that name, public or not.</summary>
		public Coroutine StartCoroutine(string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return EngineLoop.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		/// <summary>Stops the coroutines started by that method name on this behaviour.</summary>
		public void StopCoroutine(string methodName) {
			EngineLoop.StopCoroutines(this, methodName);
		}

		public void Invoke(string methodName, float time) {
			EngineLoop.Invoke(this, methodName, time);
		}
	}
}
