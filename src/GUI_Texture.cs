/*
 * Draws a texture as one colored quad mesh on its own GameObject, with optional flipping,
 * alignment around the pivot and a trigger box collider. Property setters raise the _update flag
 * only when a value actually changes. Update then calls Apply once and clears the flag, so several
 * edits in one frame cost a single rebuild. Apply can only draw after Start has made the
 * per-instance material. It also adds any missing MeshFilter and MeshRenderer and sets the object
 * active or inactive to match Visible.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUI_Texture : MonoBehaviour
{
	public enum AlignHorizontalEnum
	{
		AlignLeft = 0,
		AlignRight = 1,
		AlignCenter = 2
	}

	public enum AlignVerticalEnum
	{
		AlignTop = 0,
		AlignBottom = 1,
		AlignMiddle = 2
	}

	public enum FlipEnum
	{
		FlipNone        = 0,
		FlipHorizontal  = 1,
		FlipVertical    = 2,
		FlipBoth        = 3
	}

	[SerializeField]
	protected FlipEnum _flip;
	[SerializeField]
	protected bool _useCollider;
	[SerializeField]
	protected bool _isOpaque;
	[SerializeField]
	protected Texture2D _texture;
	[SerializeField]
	protected AlignHorizontalEnum _alignHorizontal = AlignHorizontalEnum.AlignCenter;
	[SerializeField]
	protected AlignVerticalEnum _alignVertical = AlignVerticalEnum.AlignMiddle;
	[SerializeField]
	protected bool _visible = true;
	[SerializeField]
	protected float _width = 1.0f;
	[SerializeField]
	protected float _height = 1.0f;
	[SerializeField]
	protected Color _color = Color.white;

	protected bool _update = true;
	protected Material _material = null;
	/// <summary>
	/// Quad corners in local units, computed by Apply from the alignment: x spans _vsx to _vex and
	/// y spans _vsy to _vey, and the collider center reuses them.
	/// </summary>
	protected float _vsx;
	protected float _vex;
	protected float _vsy;
	protected float _vey;

	/// <summary>
	/// Looked up once and shared by all instances, while each instance still builds its own
	/// Material, so texture and color settings stay per object.
	/// </summary>
	private static Shader _SharedShader = null;

	public virtual void Reset()
	{
		_update = true;
	}

	public virtual void Start()
	{
		if(_SharedShader == null)
		{
			_SharedShader = Shader.Find("Sprites/Default");
		}
		_material = new Material(_SharedShader);
	}

	public virtual void OnDestroy()
	{
		if(_material != null)
			DestroyImmediate(_material);
	}

	public virtual void Awake()
	{
		_update = true;
	}

	public virtual void Update()
	{
		if(_update)
		{
			_update = false;
			Apply();
		}
	}

	public Texture2D Texture
	{
		get
		{
			return _texture;
		}

		set
		{
			if(value != _texture)
			{
				_texture = value;
				_update = true;
			}
		}
	}

	public bool UseCollider
	{
		get
		{
			return _useCollider;
		}

		set
		{
			if(value != _useCollider)
			{
				_useCollider = value;
				_update = true;
			}
		}
	}

	public bool IsOpaque
	{
		get
		{
			return _isOpaque;
		}

		set
		{
			if(value != _isOpaque)
			{
				_isOpaque = value;
				_update = true;
			}
		}
	}

	public AlignHorizontalEnum AlignHorizontal
	{
		get
		{
			return _alignHorizontal;
		}

		set
		{
			if(value != _alignHorizontal)
			{
				_alignHorizontal = value;
				_update = true;
			}
		}
	}

	public AlignVerticalEnum AlignVertical
	{
		get
		{
			return _alignVertical;
		}

		set
		{
			if(value != _alignVertical)
			{
				_alignVertical = value;
				_update = true;
			}
		}
	}

	public float InnerWidth
	{
		get
		{
			return _width;
		}

		set
		{
			if(value != _width)
			{
				_width = value;
				_update = true;
			}
		}
	}

	public float InnerHeight
	{
		get
		{
			return _height;
		}

		set
		{
			if(value != _height)
			{
				_height = value;
				_update = true;
			}
		}
	}

	public bool HasUpdate
	{
		get
		{
			return _update;
		}
	}

	public void invalidate()
	{
		_update = true;
	}

	public Color Color
	{
		get
		{
			return _color;
		}

		set
		{
			if(value != _color)
			{
				_color = value;
				_update = true;
			}
		}
	}

	public float Alpha
	{
		get
		{
			return _color.a;
		}

		set
		{
			if(value != _color.a)
			{
				_color.a = value;
				_update = true;
			}
		}
	}

	public bool Visible
	{
		get
		{
			return _visible;
		}

		set
		{
			if(value != _visible)
			{
				_visible = value;
				_update = true;
				// Hiding deactivates the object and Update stops, so an inactive one applies at once.
				if(!gameObject.activeSelf)
					Apply();
			}
		}
	}

	/// <summary>
	/// Sizes the quad to the texture's pixel dimensions, for example 128 by 64, and applies at once
	/// instead of waiting for Update. It writes the fields directly, so the _update flag is left as
	/// it was.
	/// </summary>
	public void PixelPerfect() 
	{
		if(_texture == null)
			return;

		_width  = _texture.width;
		_height = _texture.height;
		Apply();
	}

	public void Apply()
	{
		// Manage visibility state
		if(_visible != gameObject.activeSelf)
		{
			if(!_visible)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
			}
		}

		GameObject go = gameObject;
		MeshFilter mf = go.GetComponent<MeshFilter>();

		// Retrieve MeshFilter
		if(mf == null)
		{
			mf = go.AddComponent<MeshFilter>();
		}

		MeshRenderer mr = go.GetComponent<MeshRenderer>();

		// Retrieve MeshRenderer
		if(mr == null)
		{
			mr = go.AddComponent<MeshRenderer>();
			mr.castShadows = false;
			mr.receiveShadows = false;
		}

		// Until Start has created the material there is nothing to draw, so Apply stops here after
		// making sure the components exist.
		if(_material == null)
		{
			return;
		}

		mr.sharedMaterial = _material;
		mr.sharedMaterial.SetTexture("_MainTex", _texture);

		// With no texture the previous mesh is left untouched, because Clear only runs further
		// down.
		Texture tex = _material.mainTexture;

		// Exit point
		if(tex == null)
		{
			return;
		}

		float width  = _width;
		float height = _height;
		float us = 0;
		float ut = 0;
		float vs = 1;
		float vt = 1;

		// Flips swap the UV endpoints: a horizontal flip makes u run from 1 to 0 across the quad,
		// and a vertical flip does the same for v.
		if((_flip & FlipEnum.FlipHorizontal) == FlipEnum.FlipHorizontal)
		{
			float tmp = us;
			us = vs;
			vs = tmp;
		}

		if((_flip & FlipEnum.FlipVertical) == FlipEnum.FlipVertical)
		{
			float tmp = ut;
			ut = vt;
			vt = tmp;
		}

		// Reuses the filter's mesh when there is one and clears it, so repeated Apply calls
		// rebuild one mesh in place.
		Mesh ms = mf.sharedMesh;

		if(ms == null)
		{
			mf.mesh = new Mesh();
			ms = mf.sharedMesh;
		}

		ms.Clear();

		// Example with width 4: AlignCenter gives x from -2 to 2, AlignRight from -4 to 0 and
		// AlignLeft from 0 to 4. The vertical cases work the same way with height.
		if(_alignHorizontal == AlignHorizontalEnum.AlignCenter)
		{
			float w2 = width/2f;
			_vsx = -w2;
			_vex = w2;
		}

		if(_alignHorizontal == AlignHorizontalEnum.AlignRight)
		{
			_vsx = -width;
			_vex = 0;
		}

		if(_alignHorizontal == AlignHorizontalEnum.AlignLeft)
		{
			_vsx = 0;
			_vex = width;
		}

		if(_alignVertical == AlignVerticalEnum.AlignMiddle)
		{	
			float h2 = height/2f;
			_vsy = -h2;
			_vey = h2;
		}

		if(_alignVertical == AlignVerticalEnum.AlignBottom)
		{
			_vsy = -height;
			_vey = 0;
		}

		if(_alignVertical == AlignVerticalEnum.AlignTop)
		{
			_vsy = 0;
			_vey = height;
		}

		// Corners go top-left, top-right, bottom-right, bottom-left. The triangles 0-1-2 and 2-3-0
		// split the quad along that diagonal, and the UV and color arrays follow the same order.
		ms.vertices = new Vector3[]
		{
			new Vector3(_vsx, _vey, 0),
			new Vector3(_vex, _vey, 0),
			new Vector3(_vex, _vsy, 0),
			new Vector3(_vsx, _vsy, 0)
		};

		ms.normals = new Vector3[]
		{
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1)
		};

		ms.uv = new Vector2[]
		{
			new Vector2(us,vt),
			new Vector2(vs,vt),
			new Vector2(vs,ut),
			new Vector2(us,ut)
		};

		ms.colors = new Color[]
		{
			_color,
			_color,
			_color,
			_color
		};

		ms.triangles = new int[]
		{
			0,1,2,
			2,3,0
		};

		ms.RecalculateBounds();
		ms.Optimize();

		// manage the collider

		if(_useCollider)
		{
			BoxCollider collider = go.GetComponent<BoxCollider>();
			
			// Retrieve BoxCollider
			if(collider == null)
			{
				collider = go.AddComponent<BoxCollider>();
			}
			// The collider covers the quad as aligned around the pivot.
			collider.size = new Vector3(_width, _height, 1);
			// Example: AlignRight with width 4 and AlignMiddle with height 2 put the center at
			// (-2, 0).
			collider.center = new Vector3((_vsx + _vex) / 2f, (_vsy + _vey) / 2f, 0);
			collider.isTrigger = true;
		}
		else
		{
			DestroyImmediate(go.GetComponent<BoxCollider>());
		}
	}
}
