// Stand-in for the publisher's "app of the day" promotion (not available here): silent; Instance is set if the scene adds one.
using UnityEngine;

public class AppOfTheDayU5 : MonoBehaviour {
	public static AppOfTheDayU5 Instance;

	public AppOfTheDayU5() {
		Instance = this;
	}

	public void AppOfTheDayReady(string key) {
	}
}
