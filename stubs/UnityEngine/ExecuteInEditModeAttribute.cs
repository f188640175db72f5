// Stand-in for the game engine's ExecuteInEditMode attribute: there is no editor here; it only
// marks the behaviour.
namespace UnityEngine {
	[System.AttributeUsage(System.AttributeTargets.Class)]
	public sealed class ExecuteInEditModeAttribute : System.Attribute {
	}
}
