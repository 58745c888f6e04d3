/*
 * Every frame, sets this object's UISprite alpha to zero.
 */
using UnityEngine;

public class ForceAlpha : MonoBehaviour
{
	void Update ()
	{
		UISprite s = SuckLess.Get<UISprite>(gameObject);
		s.alpha = 0;													// Force alpha to 0
	}
}
