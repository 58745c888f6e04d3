// Stand-in for the vendor namespaces the game imports but uses nothing from (not available here):
// a namespace of a referenced assembly only exists when it holds a type, so each gets one internal placeholder.
namespace Zenterix {
	internal static class Placeholder { }
}

namespace GooglePlayGames.BasicApi {
	internal static class Placeholder { }
}
