/// <summary>
/// The design size of the UI in pixels (5:3, as CameraRatio fixes).
/// </summary>
public static class PSD_UI
{
	public const float width = 1000f;
	public const float height = 600f;
}
