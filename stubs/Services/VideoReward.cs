// Stand-in for the rewarded-video ad wrapper (not available here): ready once PluginScript has "loaded" a video.
public class VideoReward {
	public static readonly VideoReward Instance = new VideoReward();

	public bool IsReady() {
		return PluginScript.Instance != null && PluginScript.Instance.videoReady;
	}
}
