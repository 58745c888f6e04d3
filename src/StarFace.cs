/*
 * Draws a star face over a target widget, choosing one of five grades from star. Start adds a
 * UISprite when an atlas is set, and otherwise a UITexture sized like the target. Each frame,
 * Update hides the face while the target's PSD_Layer is hidden and picks the sprite or texture for
 * the grade. It shows the crown only for the two top grades. It also copies the target's local
 * position with z -100 and applies the set rotation.
 */
using UnityEngine;

public class StarFace : MonoBehaviour {
	
	public float scale = 0.5f;
	public UIWidget target;
	public UISprite s_me;
	public UITexture t_me;
	public PSD_Layer crown;
	public Color playerColor;
	public bool useColor;
	/// <summary>
	/// Aspect ratios per grade for the texture variant, indexed by star like star_textures.
	/// ratiosP2 is used for objects whose name contains Right.
	/// </summary>
	private float[] ratiosP1 = new float[] { 0.9f, 1.146f, 1.155f, 1.152f,1.207f };
	private float[] ratiosP2 = new float[] { 1.141f, 1.075f, 1.059f, 1.186f,1.110f };
	
	public const int LOOSER     = 0;
	public const int NOTBAD     = 1;
	public const int OK         = 2;
	public const int GOOD       = 3;
	public const int WINNER     = 4;

	private Transform t_star;
	
	public UIAtlas atlas;
	
	public int star;
	
	public float rotation;
	
	public bool scale_from_size;
	public Texture[] star_textures;
	
	/// <summary>
	/// Listed in reverse: grade 0 (LOOSER) uses face5 and grade 4 (WINNER) uses face1.
	/// </summary>
	private string[] star_names = new string[] {"common_star_face5",
												"common_star_face4",
												"common_star_face3",
												"common_star_face2",
												"common_star_face1"
												};

	private bool isRight;

	
	void OnEnable()
	{
		isRight = name.Contains("Right");
	}
	
	void Start() 
	{

		if(atlas  != null)
		{
			s_me = gameObject.AddComponent<UISprite>();
			s_me.atlas = atlas;
			s_me.depth = 100;
			s_me.width = 112;
			s_me.height = 100;
			t_star = s_me.transform;
		}
		else
		{
			t_me = gameObject.AddComponent<UITexture>();
			t_me.depth = 100;
			t_me.width = target.width;
			t_me.height = target.height;
			t_me.pivot = target.pivot;
			t_star = t_me.transform;
		}

		
	}

	void Update()
	{
		PSD_Layer layer = SuckLess.Get<PSD_Layer>(target.gameObject);
		
		if(!layer.is_visible)
		{
			if(s_me != null) s_me.alpha = 0;
			if(t_me != null) t_me.alpha = 0;
			return;
		}
		else
		{
			if(s_me != null) s_me.alpha = 1;
			if(t_me != null) t_me.alpha = 1;
		}
		
		// A star outside 0 to 4 matches no case and keeps the previous image. With a texture, the
		// ratio lookup below then throws IndexOutOfRangeException.
		switch(star)
		{
		case LOOSER:
			if(s_me != null) s_me.spriteName = star_names[0];
			if(t_me != null) t_me.mainTexture = star_textures[0];
			if(crown != null) crown.is_visible = false;
		break;
		case NOTBAD:
			if(s_me != null) s_me.spriteName = star_names[1];
			if(t_me != null) t_me.mainTexture = star_textures[1];
			if(crown != null) crown.is_visible = false;
		break;
		case OK:
			if(s_me != null) s_me.spriteName = star_names[2];
			if(t_me != null) t_me.mainTexture = star_textures[2];
			if(crown != null) crown.is_visible = false;
		break;
		case GOOD:
			if(s_me != null) s_me.spriteName = star_names[3];
			if(t_me != null) t_me.mainTexture = star_textures[3];
			if(crown != null) crown.is_visible = true;
		break;
		case WINNER:
			if(s_me != null) s_me.spriteName = star_names[4];
			if(t_me != null) t_me.mainTexture = star_textures[4];
			if(crown != null) crown.is_visible = true;
		break;
			
		}
		
		if(t_me != null)
		{
			t_me.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			t_me.aspectRatio = isRight ? ratiosP2[star] : ratiosP1[star];
			// Turning the widget off and on runs its disable and enable handlers again after the
			// texture and ratio have changed.
			t_me.enabled = false;
			t_me.enabled = true;
		}
		
		if(useColor)
		{
			if(s_me != null) s_me.color = playerColor;
			if(t_me != null) t_me.color = playerColor;
		}
		
		

		Vector2 point = Vector2.zero;
		point += (Vector2)target.transform.localPosition;
		
		t_star.localPosition = new Vector3(point.x , point.y, -100);
		

		float factor = 1;

		AnimLive btn = target.gameObject.GetComponent<AnimLive>();

		if(btn != null)
		{
			factor = btn.appear;
		}

		t_star.localRotation = Quaternion.Euler(0,0,rotation);		
	}
}
