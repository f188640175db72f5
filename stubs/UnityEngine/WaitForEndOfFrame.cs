// Stand-in for the game engine's WaitForEndOfFrame: a coroutine yielding it resumes at the end of
// the same frame, after every Update.
namespace UnityEngine {
	public sealed class WaitForEndOfFrame {
	}
}
