// Stand-in for the publisher's "other games" button (not available here): prints the request.
using UnityEngine;

public class OtherGameButton : MonoBehaviour {
	public void OnClickMe() {
		System.Console.WriteLine("[OtherGames]");
	}
}
