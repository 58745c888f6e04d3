using UnityEngine;

public class SoundAutoName : MonoBehaviour
{

	void Start()
	{
		AudioSource asource = SuckLess.Get<AudioSource>(gameObject);
		// Renames the object after its AudioSource's clip.
		gameObject.name = asource.clip.name;
	}
}
