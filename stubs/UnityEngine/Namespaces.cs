// Stand-in for the game engine's UI and rendering namespaces: the game's files import them and use
// none of their types, and a namespace reaches another assembly only with a type in it.
namespace UnityEngine.UI {
	static class Namespace {
	}
}

namespace UnityEngine.Rendering {
	static class Namespace {
	}
}
