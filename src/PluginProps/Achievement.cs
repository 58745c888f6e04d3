namespace PluginProps {
	/// <summary>
	/// One achievement's id in each store's game services, set in the scene. The Android id is the
	/// name the services report back (MyEventHandler.GameServices_onAchievementsLoaded).
	/// </summary>
	[System.Serializable]
	public class Achievement {
		public string idIOS;
		public string idAndroid;
	}
}
