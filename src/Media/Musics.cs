/*
 * Static catalogue of music tracks, each created once as a Music whose string is its file name
 * under Sfx. No audio loads until a track's clip is first read.
 */
namespace Media
{
	public class Musics
	{
		public static readonly Music music_menu = new Music ("music_menu");
		/// <summary>
		/// The field name has no 1, but the file it loads is music_ingame1.
		/// </summary>
		public static readonly Music music_ingame = new Music ("music_ingame1");
		public static readonly Music music_ingame2 = new Music ("music_ingame2");
		public static readonly Music music_ingame3 = new Music ("music_ingame3");
		public static readonly Music music_ingame4 = new Music ("music_ingame4");
		public static readonly Music music_ingame5 = new Music ("music_ingame5");
		public static readonly Music music_ingame6 = new Music("music_ingame6");
		public static readonly Music music_defeat = new Music ("music_defeat");
		public static readonly Music music_victory = new Music ("music_victory");

	}
}
