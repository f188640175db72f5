// Stand-in for the game engine's coroutine handle, returned by MonoBehaviour.StartCoroutine.
using System.Collections;

namespace UnityEngine {
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal int frame;
		internal float wakeTime;
		internal bool endOfFrame;
	}
}
