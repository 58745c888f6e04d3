/*
 * Keeps one persistent component instance that calls createNotifs at startup and again each time
 * the app resumes; createNotifs returns early while PluginScript has no instance.
 */
using UnityEngine;
using Zenterix;

public class IOSLocalNotif : MonoBehaviour
{
	private static IOSLocalNotif instance = null;
	public static IOSLocalNotif Instance {
		get {
			return instance;
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus == false)
			createNotifs();
	}

	void Awake() {

		// A later copy destroys itself and its object, so the first one stays as instance.
		if(instance != null && instance != this) {
			Destroy(this);
		    Destroy(gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this);
		createNotifs ();
	}

	public void createNotifs ()
	{
		if(PluginScript.Instance == null)
			return;

	}
}
