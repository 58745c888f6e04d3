/// <summary>
/// Extension methods that pass a Media.Music to Music.I's FadeIn or FadeOut.
/// </summary>
public static class Extend_Music
{
	public static void PlayMusic(this Media.Music m)
	{
		Music.I.FadeIn(m);
	}

	public static void StopMusic(this Media.Music m)
	{
		Music.I.FadeOut(m);
	}
}
