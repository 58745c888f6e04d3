/*
 * Base stage that fades its Camera/Panel UIPanel in on enter and out on leave over ANIM_TIME
 * seconds, adding a new Tween on each call. Subclasses can override these virtual hooks.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{
	public virtual void OnEnter()
	{
		// Let's show the stage.
		UIPanel panel = gameObject.Get("Camera").Get<UIPanel>("Panel");
		Tween t = gameObject.Add<Tween>();
		t.Length = ANIM_TIME;
		t.Run += (v) => panel.alpha = v;
		t.Init();
	}

	public virtual void OnLeave()
	{
		// Let's hide the stage.
		UIPanel panel = gameObject.Get("Camera").Get<UIPanel>("Panel");
		Tween t = gameObject.Add<Tween>();
		t.Length = ANIM_TIME;
		t.Run += (v) => panel.alpha = 1 - v;
		t.Init();
	}

	public virtual void OnClosePopup()
	{
	}

	public const float ANIM_TIME = 0.4f;
}
