// Stand-in for Unity Ads' result enum (not available here).
namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }
}
