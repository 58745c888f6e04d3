using UnityEngine;
using Zenterix;

public class KillMeIfNecessary : MonoBehaviour
{
	public bool KillMeIfIOS;
	public bool KillMeIfAndroid;
	public bool KillMeIfWP8;
	public bool KillMeIfWin8;
	public bool KillMeIfMacOS;
	public bool KillMeIfAmazon;
	public bool KillMeIfWeb;
	public bool KillMeIfNoInApp;

	void Awake ()
	{
		if (KillMeIfIOS) {
		}
		if (KillMeIfAndroid) {
			#if UNITY_ANDROID
			DestroyImmediate(gameObject);
			return;
			#endif
		}
		if (KillMeIfWP8) {
		}
		if (KillMeIfWin8) {
		}
		if (KillMeIfMacOS) {
		}
		if (KillMeIfAmazon) {
			if (CheckAmazon.is_Amazon)
			{
				DestroyImmediate(gameObject);
				return;
			}
		}
		if (KillMeIfWeb) {
		}
		if (KillMeIfNoInApp) {
			if(!PluginScript.Instance.inApp)
			{
				DestroyImmediate(gameObject);
				return;
			}
		}
	}
}
