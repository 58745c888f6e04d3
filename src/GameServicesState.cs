using UnityEngine;

/// <summary>
/// Game-services side of the first run, on Automata's object: when the shop tutorial ends, the
/// progress it changed (coins spent, first picture, tutorial done) is saved to the cloud at once.
/// </summary>
public class GameServicesState : MonoBehaviour {
	public void CallBackEndTuto() {
		CloudManager.Instance.saveData();
	}
}
