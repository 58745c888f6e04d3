/*
 * Static catalogue of sound effects grouped as in-game, menu and other, each a Sound whose string
 * names a file under Sfx. Building these entries loads nothing; each asset loads only when that
 * sound's clip is first read. Several field names differ from the file names they load, so
 * renaming a field never changes which file plays.
 */
namespace Media
{
	public class Sounds
	{
		// Ingame
		public static readonly Sound sfx_ingame_find1 = new Sound ("sfx_ingame_find1");
		public static readonly Sound sfx_ingame_find2 = new Sound ("sfx_ingame_find2");
		public static readonly Sound sfx_ingame_find3 = new Sound ("sfx_ingame_find3");
		public static readonly Sound sfx_ingame_find4 = new Sound ("sfx_ingame_find4");
		public static readonly Sound sfx_ingame_find5 = new Sound ("sfx_ingame_find5");
		public static readonly Sound sfx_ingame_find6 = new Sound ("sfx_ingame_find6");
		public static readonly Sound sfx_ingame_find7 = new Sound ("sfx_ingame_find7");
		public static readonly Sound sfx_ingame_find8 = new Sound ("sfx_ingame_find8");
		public static readonly Sound sfx_ingame_finger_loop = new Sound ("sfx_ingame_finger_loop");
		public static readonly Sound sfx_ingame_fingerpush = new Sound ("sfx_ingame_fingerpush");
		/// <summary>
		/// The resource string is spelled "fingerrealease", unlike the field, and it must match the
		/// asset's file name.
		/// </summary>
		public static readonly Sound sfx_ingame_fingerrelease = new Sound ("sfx_ingame_fingerrealease");
		public static readonly Sound sfx_ingame_hints = new Sound ("sfx_ingame_hints");
		public static readonly Sound sfx_ingame_loosetime = new Sound ("sfx_ingame_loosetime");

		public static readonly Sound sfx_ingame_star1 = new Sound("sfx_ingame_star1");
		public static readonly Sound sfx_ingame_star2 = new Sound("sfx_ingame_star2");
		public static readonly Sound sfx_ingame_star3 = new Sound("sfx_ingame_star3");

		/// <summary>
		/// Only the first wrong sound uses an sfx_ file; entries two to four load the rire_cafard
		/// files.
		/// </summary>
		public static readonly Sound sfx_ingame_wrong1 = new Sound ("sfx_ingame_wrong");
		public static readonly Sound sfx_ingame_wrong2 = new Sound ("rire_cafard2");
		public static readonly Sound sfx_ingame_wrong3 = new Sound ("rire_cafard3");
		public static readonly Sound sfx_ingame_wrong4 = new Sound ("rire_cafard4");
		
		// MENU
		
		public static readonly Sound sfx_menu_back = new Sound ("sfx_menu_back");
		public static readonly Sound sfx_menu_buy = new Sound ("sfx_menu_buy");
		public static readonly Sound sfx_menu_click = new Sound ("sfx_menu_click");
		public static readonly Sound sfx_menu_cutsounds = new Sound ("sfx_menu_cutsounds");
		/// <summary>
		/// This and sfx_menu_start both load "sfx_menu_start", but they are separate objects, each
		/// with its own loaded flag and source.
		/// </summary>
		public static readonly Sound sfx_menu_havefun = new Sound ("sfx_menu_start");
		public static readonly Sound sfx_menu_nextimage = new Sound ("sfx_menu_nextimage");
		public static readonly Sound sfx_menu_nextpage = new Sound ("sfx_menu_nextpage");
		public static readonly Sound sfx_menu_popup = new Sound ("sfx_menu_popup");
		public static readonly Sound sfx_menu_start = new Sound ("sfx_menu_start");

		// OTHER
		public static readonly Sound jingle_defeat = new Sound("jingle_defeat");
		public static readonly Sound jingle_daily = new Sound("jingle_daily");
	}
}
