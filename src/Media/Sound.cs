/*
 * Sound effects whose Play and Stop go through AudioPlayerEx's sound routines rather than its
 * music ones.
 */
namespace Media
{
	public class Sound : AudioClipEx
	{
		public Sound (string pName) : base (pName)
		{

		}

		public override void Play ()
		{
			AudioPlayerEx.playSound (this);
		}

		public override void Stop ()
		{
			AudioPlayerEx.stopSound (this);
		}
	}
}
