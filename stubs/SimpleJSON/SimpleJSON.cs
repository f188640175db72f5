// Stand-in for the SimpleJSON library (outside code). Only its namespace is imported so far.
namespace SimpleJSON {
	internal static class Namespace {
	}
}
