/*
 * Builds and drives a spot-the-difference view made of two parts: a background quad cut from a
 * source texture, and one combined mesh of atlas sprites with a quad for each bloc described by a
 * PictureInfo. Apply runs from Update when UpdateNow is set. It removes the previous objects,
 * clamps the window rectangle to the image size, clips each bloc against that window, then creates
 * a container and fills the meshes. Image coordinates, whose y grows downward, become local y
 * growing upward by subtracting them from ImageHeight. When input is enabled, a left click is
 * converted into container space and tested against every bloc, and the listener is notified for
 * each hit, or once with null when nothing is hit.
 */
using UnityEngine;

public class Differences : MonoBehaviour
{
	#region Window

	[Header("Window")] 
	public int WindowLeft = 700;
	public int WindowTop = 700;
	public int WindowRight = 1200;
	public int WindowBottom = 1200;

	public float CtrlWidth = 700;	// Controller's Width in local unit
	public float CtrlHeight = 700;	// Controller's Height in local unit

	#endregion Window

	#region object data

	[Header("Binding")] 
	public UIAtlas atlas;
	public Camera mainCam;
	public Texture2D source;
	/// <summary>
	/// Supplies the image size and bloc rectangles; while it is null, Apply only clears the old
	/// objects.
	/// </summary>
	public PictureInfo info;

	public Material mobileMaterial;
	/// <summary>
	/// Receives click results from ProcessInput; when null, clicks only update each bloc's
	/// _Selected flag.
	/// </summary>
	public IOnClickListener clickEvent;

	#endregion object data

	#region Game

	[Header("Visibility")]
	public bool[] Visibility = new bool[40];

	#endregion Game

	#region Controller

	[Header("Controller")] 
	public bool CtrlEnabled;
	public float CtrlLeft;
	public float CtrlTop;

	#endregion Controller

	#region Debug

	[Header("Debug")] 
	public bool ShowGizmos;
	/// <summary>
	/// Starts true, so clicks are ignored until a caller clears it.
	/// </summary>
	public bool InputDisabled = true;
	/// <summary>
	/// When set, the next Update calls Apply once and clears the flag.
	/// </summary>
	public bool UpdateNow = false;
	public bool MoveContainer;
	public bool AutoStart;

	public int ImageWidth;
	public int ImageHeight;

	/// <summary>
	/// Position of the last click in container-local coordinates.
	/// </summary>
	public Vector3 LastClick = Vector3.zero;

	#endregion Debug

	#region Stuff

	private GameObject container;

	private Layer background;
	private BlocRenderer blocRenderer;
	private bool activated = false;
	
	#endregion Stuff

	#region DataStructure

	/// <summary>
	/// Can be called before Apply, because CreateContainer reads the stored flag when it builds the
	/// container.
	/// </summary>
	public void Activate(bool pValue)
	{
		activated = pValue;
		
		if(container != null){
			container.SetActive(activated);
		}
	}

	/// <summary>
	/// One textured quad showing a sub-rectangle of a texture: _Left, _Top, _Right and _Bottom
	/// select texels, and _Width and _Height give the quad's size in local units.
	/// </summary>
	public class Layer
	{
		public Texture2D _texture;
		public bool _visible;
		public Color32 _color = Color.white;
		
		/// <summary>
		/// All four vertices face +z, and the quad is split into the triangles 0-1-2 and 2-3-0.
		/// </summary>
		public Vector3[] _normals = new Vector3[]{new Vector3(0,0,1),new Vector3(0,0,1),new Vector3(0,0,1),new Vector3(0,0,1)};
		public int[] _triangles = new int[]{0,1,2,2,3,0};
		
		public Vector3[] _vertices = new Vector3[4];
		public Vector2[] _uv = new Vector2[4];
		public Color[] _colors = new Color[4];
		
		public GameObject _Sprite;
		
		public string _Name;

		public int _PosX;
		public int _PosY;

		public int _Left;
		public int _Top;
		public int _Right;
		public int _Bottom;
		public int _Width;
		public int _Height;

		public Mesh _mesh;
		public MeshFilter _mf;
		public MeshRenderer _mr;

		public void Apply(Transform pParent, Material pMaterial)
		{
			_Sprite = new GameObject(_Name);
			_Sprite.layer = pParent.gameObject.layer;
			_Sprite.hideFlags = HideFlags.DontSave;
			_Sprite.transform.parent = pParent;
			_Sprite.transform.localScale = Vector3.one;
			_Sprite.transform.localRotation = Quaternion.identity;
			// The quad's top-left corner sits at (_PosX, _PosY), and the quad extends right and
			// down from there.
			_Sprite.transform.localPosition = new Vector3(_PosX,_PosY,1);

			GameObject go = _Sprite;

			_mf = go.AddComponent<MeshFilter>();
			_mr = go.AddComponent<MeshRenderer>();

			_mr.useLightProbes = false;
			_mr.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			_mr.receiveShadows = false;
			_mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

			_mesh = new Mesh();
			_mf.sharedMesh = _mesh;

			
			Material mtl = pMaterial;

			_mr.sharedMaterial = mtl;
			// The texture is set on the shared material, so every renderer using that material
			// sees this texture.
			_mr.sharedMaterial.SetTexture("_MainTex", _texture);
			
			Texture texture = _texture;
			float nw = _Width;
			float nh = _Height;
			
			float texelSizeX = 1f / texture.width;
			float texelSizeY = 1f / texture.height;
			
			// UV rows are flipped because texture v grows upward while pixel rows grow downward:
			// with a 1000-pixel-tall texture and _Top 100, top is 1 - 0.1 = 0.9.
			float left = texelSizeX * _Left;
			float right = texelSizeX * _Right;
			float top = 1f - texelSizeY * _Top;
			float bottom = 1f - texelSizeY * _Bottom;
			
			float x0 = 0;
			float x1 = nw;
			
			// Local y grows upward, so the quad spans from 0 down to -height.
			float y1 = -nh;
			float y0 = 0;
			
			_vertices[0].Set(x0,y0,0);
			_vertices[1].Set(x1,y0,0);
			_vertices[2].Set(x1,y1,0);
			_vertices[3].Set(x0,y1,0);
			
			_uv[0].Set(left, top);
			_uv[1].Set(right, top);
			_uv[2].Set(right, bottom);
			_uv[3].Set(left, bottom);
			
			_mesh.vertices = _vertices;
			_mesh.normals = _normals;
			_mesh.uv = _uv;
			_mesh.triangles = _triangles;
			
			_colors[0] = _color;
			_colors[1] = _color;
			_colors[2] = _color;
			_colors[3] = _color;
			
			_mesh.colors = _colors;
			
			_mesh.RecalculateBounds();
			
			_mr.sharedMaterial = mtl;
		}
	}

	/// <summary>
	/// One mesh shared by all blocs: Allocate sizes the arrays and the index buffer, each
	/// Bloc.Apply writes four vertices at _Index and advances it, and Apply uploads the arrays to
	/// the mesh.
	/// </summary>
	public class BlocRenderer
	{
		public UIAtlas _atlas;

		public Vector3[] _normals;
		public int[] _triangles;

		public Vector3[] _vertices;
		public Vector2[] _uv;
		public Color[] _colors;

		public GameObject _Sprite;
		
		public Mesh _mesh;
		public MeshFilter _mf;
		public MeshRenderer _mr;

		public int _Index;

		public void Allocate(Transform pParent, int pCount)
		{
			// Four vertices and six indices per bloc, so 3 blocs need 12 vertices and 18 indices.
			int VPnb = pCount * 4;
			int VTnb = pCount * 6;

			_triangles = new int[VTnb];
			
			_normals = new Vector3[VPnb];
			_vertices = new Vector3[VPnb];
			_uv = new Vector2[VPnb];
			_colors	= new Color[VPnb];

			int IVP = 0;
			int IVT = 0;
			
			for(int n=0; n<pCount; ++n)
			{
				_normals[IVP+0].Set(0,0,1);
				_normals[IVP+1].Set(0,0,1);
				_normals[IVP+2].Set(0,0,1);
				_normals[IVP+3].Set(0,0,1);
				
				// Each quad uses the same winding as Layer, triangles 0-1-2 and 2-3-0, offset by
				// its base vertex.
				_triangles[IVT+0] = IVP + 0;
				_triangles[IVT+1] = IVP + 1;
				_triangles[IVT+2] = IVP + 2;
				_triangles[IVT+3] = IVP + 2;
				_triangles[IVT+4] = IVP + 3;
				_triangles[IVT+5] = IVP + 0;
				
				IVP += 4;
				IVT += 6;
			}
				
			_Sprite = new GameObject("Spots");
			_Sprite.layer = pParent.gameObject.layer;
			_Sprite.hideFlags = HideFlags.DontSave;
			_Sprite.transform.parent = pParent;
			_Sprite.transform.localScale = Vector3.one;
			_Sprite.transform.localRotation = Quaternion.identity;
			_Sprite.transform.localPosition = new Vector3(0,0,0);
			
			GameObject go = _Sprite;
			
			_mf = go.AddComponent<MeshFilter>();
			_mr = go.AddComponent<MeshRenderer>();
			
			_mr.useLightProbes = false;
			_mr.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			_mr.receiveShadows = false;
			_mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			
			_mesh = new Mesh();
			_mf.sharedMesh = _mesh;
			
			// Every bloc draws with the atlas material, which is what lets them share a single
			// mesh.
			_mr.sharedMaterial = _atlas.spriteMaterial;

			// Resets the write cursor that Bloc.Apply advances.
			_Index = 0;
		}

		/// <summary>
		/// Call this after every bloc has written its quad; vertices are assigned before triangles,
		/// so the indices refer to vertices that already exist.
		/// </summary>
		public void Apply()
		{
			_mesh.vertices = _vertices;
			_mesh.normals = _normals;
			_mesh.uv = _uv;
			_mesh.triangles = _triangles;
			_mesh.colors = _colors;
			_mesh.RecalculateBounds();
		}
	}

	/// <summary>
	/// One difference spot: its clipped rectangle in local space, with the top-left at (_X, _Y) and
	/// the rectangle extending right by _W and down by _H, plus the crop taken from each side and
	/// the atlas sprite it shows.
	/// </summary>
	public class Bloc
	{
		public UIAtlas _atlas;
		public UISpriteData _node;
		
		public bool _visible;
		
		public Color32 _color = Color.white;
		
		public string _Name;

		public int _X;
		public int _Y;
		public int _W;
		public int _H;
		/// <summary>
		/// Holds CLIP_ALL, CLIP_SOME or CLIP_NONE as set by Differences.Apply.
		/// </summary>
		public int _Clipped;
		public int _CropLeft;
		public int _CropTop;
		public int _CropRight;
		public int _CropBottom;

		public bool _Selected;

		public GameObject _Holder;

		public void Apply(Transform pParent, BlocRenderer pBloc)
		{
			// An empty child named after the bloc is created for each bloc, while the drawn quad
			// lives in the shared BlocRenderer mesh.
			_Holder = new GameObject(_Name);
			_Holder.layer = pParent.gameObject.layer;
			_Holder.hideFlags = HideFlags.DontSave;
			_Holder.transform.parent = pParent;
			_Holder.transform.localScale = Vector3.one;
			_Holder.transform.localRotation = Quaternion.identity;
			_Holder.transform.localPosition = new Vector3(_X,_Y,1);

			_node = _atlas.GetSprite(_Name);

			Texture texture = _atlas.texture;
			
			float texelSizeX = 1f / texture.width;
			float texelSizeY = 1f / texture.height;

			int off = pBloc._Index;
			float nw = _W;
			float nh = _H;

			// The crop offsets shift the UV window inside the sprite, so a clipped bloc shows only
			// its visible part: a sprite at x 50 with _CropLeft 10 and _W 30 samples texels 60 to
			// 90.
			float left = texelSizeX * (_node.x + _CropLeft);
			float right = texelSizeX * (_node.x + _CropLeft + _W);
			float top = 1f - texelSizeY * (_node.y + _CropTop);
			float bottom = 1f - texelSizeY * (_node.y + _CropTop + _H);

			// Vertices are in the renderer's space with _X and _Y added in, so the holder's
			// transform does not move the quad.
			float x0 = 0 + _X;
			float x1 = nw + _X;

			float y1 = -nh + _Y;
			float y0 = 0 + _Y;
			
			// Hidden blocs keep their four slots but collapse to a zero-size quad at the origin,
			// so vertex offsets stay aligned with the order of rects.
			if(_visible) {
			pBloc._vertices[off+0].Set(x0,y0,0);
			pBloc._vertices[off+1].Set(x1,y0,0);
			pBloc._vertices[off+2].Set(x1,y1,0);
			pBloc._vertices[off+3].Set(x0,y1,0);
			} else {
				pBloc._vertices[off+0].Set(0,0,0);
				pBloc._vertices[off+1].Set(0,0,0);
				pBloc._vertices[off+2].Set(0,0,0);
				pBloc._vertices[off+3].Set(0,0,0);
			}
			
			if(_visible) {
				pBloc._uv[off+0].Set(left, top);
				pBloc._uv[off+1].Set(right, top);
				pBloc._uv[off+2].Set(right, bottom);
				pBloc._uv[off+3].Set(left, bottom);
			} else {
				pBloc._uv[off+0].Set(1f, 1f);
				pBloc._uv[off+1].Set(1f, 1f);
				pBloc._uv[off+2].Set(1f, 1f);
				pBloc._uv[off+3].Set(1f, 1f);
			}
			
			pBloc._colors[off+0] = _color;
			pBloc._colors[off+1] = _color;
			pBloc._colors[off+2] = _color;
			pBloc._colors[off+3] = _color;
			
			// Advances by four, so blocs must be applied after Allocate and no more times than the
			// count that was allocated.
			pBloc._Index += 4;
		}

		/// <summary>
		/// Inclusive test against the clipped rectangle in local space, x in [_X, _X+_W] and y in
		/// [_Y-_H, _Y] because y grows upward; it does not consult _visible.
		/// </summary>
		public bool Hit(float pX, float pY)
		{
			if(pX < _X || pX > _X + _W){
				return false;
			}
			
			if(pY > _Y || pY < _Y - _H){
				return false;
			}
				
			return true;
		}
	}

	#endregion DataStructure

	#region code

	public void Start()
	{
		// AutoStart defers the first build to the next Update instead of calling Apply here.
		if(AutoStart){
			UpdateNow = true;
		}
	}
	
	public void Update()
	{
		if(UpdateNow)
		{
			// Cleared before Apply runs, so a flag set during Apply triggers another rebuild on
			// the next frame.
			UpdateNow = false;
			
			Apply();
		}
		
		if(!InputDisabled) {
			ProcessInput();	
		}
	}
	
	private void ProcessInput()
	{
		if(Input.GetMouseButtonDown(0) && container != null){
			Vector3 pos = Input.mousePosition;
			// Converts the screen point to world space through mainCam, then into container space,
			// where the bloc rectangles live.
			pos = mainCam.ScreenToWorldPoint(pos);
			pos = container.transform.worldToLocalMatrix.MultiplyPoint(pos);
			
			LastClick = pos;
			
			// check rects
			
			bool spotFound = false;
			
			for(int n=0; n<rects.Length; ++n)
			{
				Bloc r = rects[n];
				// Every bloc's _Selected is overwritten, and overlapping blocs each fire the
				// listener.
				r._Selected = r.Hit(pos.x, pos.y);
				
				if(r._Selected) {
					spotFound = true;

					if(clickEvent != null) {
						clickEvent.OnDifferenceClick(this, r);
					}
				}
			}
			
			// A miss is reported once with a null bloc.
			if(!spotFound && clickEvent != null) {
				clickEvent.OnDifferenceClick(this, null);
			}
		}
	}

	private void DoController()
	{
		if(!CtrlEnabled)
		{
			return;
		}
		
		if(!MoveContainer)
		{
			return;
		}
		
		// Scales the window to the controller size: a 500-pixel-wide window with CtrlWidth 700
		// gives sx 1.4, and an empty window falls back to a scale of 1.
		float w = WindowRight - WindowLeft;
		float h = WindowBottom - WindowTop;

		float sx = w > 0 ? (CtrlWidth / w) : 1;
		float sy = h > 0 ? (CtrlHeight / h) : 1;
		
		transform.localScale = new Vector3(sx,sy,1);
		transform.localPosition = new Vector3(CtrlLeft, CtrlTop - (ImageHeight*sy), 0);
	}

	public Bloc[] rects;

	private void CheckWindow()
	{
		// Order is fixed first and each edge is then clamped; clamping keeps that order, so left
		// <= right and top <= bottom still hold afterwards.
		if(WindowLeft > WindowRight){
			WindowLeft = WindowRight;
		}
		
		if(WindowTop > WindowBottom){
			WindowTop = WindowBottom;
		}
		
		if(WindowLeft < 0){
			WindowLeft = 0;
		}
		
		if(WindowLeft > ImageWidth){
			WindowLeft = ImageWidth;
		}
		
		if(WindowRight < 0){
			WindowRight = 0;
		}
		
		if(WindowRight > ImageWidth){
			WindowRight = ImageWidth;
		}
		
		if(WindowTop < 0){
			WindowTop = 0;
		}
		
		if(WindowTop > ImageHeight){
			WindowTop = ImageHeight;
		}
		
		if(WindowBottom < 0){
			WindowBottom = 0;
		}
		
		if(WindowBottom > ImageHeight){
			WindowBottom = ImageHeight;
		}
	}

	private void ClearObjects()
	{
		if(container != null){
			// Destroying the container also removes every child created under it; the Mesh objects
			// are not children, so they are destroyed separately.
			DestroyImmediate(container);
		}
		
		if(background != null){
			DestroyImmediate(background._mesh);
			DestroyImmediate(background._Sprite);
		}
		
		if(blocRenderer != null){
			DestroyImmediate(blocRenderer._mesh);
			DestroyImmediate(blocRenderer._Sprite);
		}
		
		if(rects != null){
			for(int c = 0; c<rects.Length; ++c)
			{
				DestroyImmediate(rects[c]._Holder);
			}
		}
	}
	
	public void ClearVisibility()
	{
		if(Visibility == null)
		{
			return;
		}
		
		for(int n = 0; n<Visibility.Length; ++n)
		{
			Visibility[n] = false;
		}
	}

	private void CreateContainer()
	{
		container = new GameObject("container");
		container.layer = gameObject.layer;
		container.hideFlags = HideFlags.DontSave;
		container.transform.parent = transform;
		container.transform.localScale = Vector3.one;
		container.transform.localRotation = Quaternion.identity;
		container.SetActive(activated);
		
		if(MoveContainer){
			// With this offset the background's top-left corner lands at (0, ImageHeight): for
			// WindowLeft 700 and WindowTop 700, (700, ImageHeight - 700) moves to (0,
			// ImageHeight).
			container.transform.localPosition = new Vector3(-WindowLeft, WindowTop, 0);
		}else{
			container.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	public void Apply()
	{
		// Rebuilding starts from scratch, so repeated Apply calls do not stack objects.
		ClearObjects();
		
		if(info == null){
			return;
		}
		
		ImageWidth = info.Width;
		ImageHeight = info.Height;
		
		// Depends on ImageWidth and ImageHeight having just been set above.
		CheckWindow();
		
		CreateContainer();
		
		// Setup Renderer
		
		blocRenderer = new BlocRenderer();
		blocRenderer._atlas = atlas;

		// Setup Background
		
		background = new Layer();
		
		background._Left = WindowLeft;
		background._Top = WindowTop;
		background._Right = WindowRight;
		background._Bottom = WindowBottom;
		background._Width = background._Right - background._Left;
		background._Height = background._Bottom - background._Top;
		background._PosX = background._Left;
		// Flips the window top from image rows to local y growing upward.
		background._PosY = ImageHeight - background._Top;
		background._texture = source;
		background._Name = "background";
		
		// Setup clip
		
		int WLeft 		= background._Left;
		int WRight 		= background._Right;
		int WTop 		= ImageHeight - background._Top;
		int WBottom 	= ImageHeight - background._Bottom;
		
		int nBlocs = info.Blocs.Length;
		
		rects = new Bloc[nBlocs];
		
		for(int n=0; n<nBlocs; ++n)
		{
			PictureBlocInfo pbi = info.Blocs[n];
			Bloc r = new Bloc();
			rects[n] = r;
			
			r._X = pbi.X;
			// Bloc Y is flipped too, so _Y is the bloc's top edge and its bottom edge is _Y - _H.
			r._Y = ImageHeight - pbi.Y;
			r._W = pbi.W;
			r._H = pbi.H;
			r._Name = pbi.Name;
			r._atlas = atlas;
			
			int RLeft 	= r._X;
			int RRight 	= r._X + r._W;
			int RTop 	= r._Y;
			int RBottom = r._Y - r._H;
			
			// The tests use >= and <=, so a bloc that only touches the window along an edge counts
			// as outside.
			if(RLeft >= WRight 		|| 
			   RRight <= WLeft 		|| 
			   RTop 		<= WBottom  || 
			   RBottom 		>= WTop){
				
				r._Clipped = CLIP_NONE; // Nothing visible
				
			}else{
				
				int cl_test = 0;
				
				// Each flag marks a window edge that crosses the bloc; a bloc wider than the
				// window gets both CLIP_LEFT and CLIP_RIGHT.
				if(RLeft < WLeft 		&& RRight > WLeft){
					cl_test |= CLIP_LEFT;
				}
				
				if(RLeft < WRight 	&& RRight > WRight){
					cl_test |= CLIP_RIGHT;
				}
				
				if(RTop > WTop 		&& RBottom < WTop){
					cl_test |= CLIP_TOP;
				}
				
				if(RTop > WBottom 	&& RBottom < WBottom){
					cl_test |= CLIP_BOTTOM;
				}

				if(cl_test != 0)
				{
					r._Clipped = CLIP_SOME; // Partial
					
					if((cl_test & CLIP_LEFT) == CLIP_LEFT){
						// Trims the part left of the window: a bloc at X 650 with width 100 and
						// WLeft 700 gets _CropLeft 50, _W 50 and _X 700.
						r._CropLeft = WLeft - r._X;
						r._W -= r._CropLeft;
						r._X = WLeft;
					}
					
					if((cl_test & CLIP_RIGHT) == CLIP_RIGHT){
						// Uses the already updated _X and _W, so left and right crops combine: a
						// bloc at X 1150 with width 100 and WRight 1200 loses 50 on the right.
						r._CropRight = (r._X + r._W) - WRight;
						r._W -= r._CropRight;
					}
					
					if((cl_test & CLIP_TOP) == CLIP_TOP){
						// _CropTop is measured down from the bloc's top, which matches the
						// top-down UV offset in Bloc.Apply.
						r._CropTop = r._Y - WTop;
						r._H -= r._CropTop;
						r._Y = WTop;
					}
					
					if((cl_test & CLIP_BOTTOM) == CLIP_BOTTOM){
						// Equals WBottom - (_Y - _H), the part of the bloc below the window's
						// bottom edge, taken after any top crop.
						r._CropBottom = WBottom - r._Y + r._H;
						r._H -= r._CropBottom;
					}
				}else{
					r._Clipped = CLIP_ALL; // Fully visible
				}
			}

			// A bloc is drawn only when its flag is set and part of it lies inside the window.
			r._visible = Visibility[n] && (r._Clipped != CLIP_NONE);
		}
		
		// Runs before any mesh is built and changes only this object's transform.
		DoController();
		
		background.Apply(container.transform, mobileMaterial);
		
		// The arrays must exist before the per-bloc Apply calls write into them, and
		// blocRenderer.Apply uploads only after all quads are written.
		blocRenderer.Allocate(container.transform, nBlocs);
		
		for(int o=0; o<nBlocs; ++o)
		{
			rects[o].Apply(container.transform, blocRenderer);
		}
		
		blocRenderer.Apply();
	}

	#endregion code
	
	/// <summary>
	/// Clip states stored in Bloc._Clipped; CLIP_NONE marks a bloc that lies fully outside the
	/// window.
	/// </summary>
	const int CLIP_NONE 	= 2;
	const int CLIP_SOME 	= 1;
	const int CLIP_ALL 		= 0;
	
	/// <summary>
	/// Bit flags combined in cl_test, one for each window edge.
	/// </summary>
	const int CLIP_LEFT = 0x01;
	const int CLIP_RIGHT = 0x02;
	const int CLIP_TOP = 0x04;
	const int CLIP_BOTTOM = 0x08;
	
	/// <summary>
	/// Called once for each bloc that was hit, or once with null when a click hits no bloc.
	/// </summary>
	public interface IOnClickListener
	{
		// pThis : sender instance
		// pBloc : instance of clipped region (can be null)
		void OnDifferenceClick(Differences pThis, Bloc pBloc);
	}
}
