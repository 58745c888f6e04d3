// Stand-in for the Unity engine: data-only rendering and physics parts (Mesh, renderers, Material, Shader, particles, BoxCollider, LayerMask)
using System.Collections.Generic;

namespace UnityEngine {
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		/// <summary>
		/// Does nothing; this mesh has no bounds to recompute.
		/// </summary>
		public void RecalculateBounds() { }
		public void Optimize() { }
		public void Clear() {
			vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0];
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
		// No per-instance copy here: the filter's mesh is its shared mesh, made on first use
		public Mesh mesh {
			get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		/// <summary>
		/// Gives the shared material itself; Unity copies it per renderer on first read.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public bool useLightProbes, receiveShadows = true;
		public Rendering.ReflectionProbeUsage reflectionProbeUsage = Rendering.ReflectionProbeUsage.BlendProbes;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public bool castShadows {
			get { return shadowCastingMode != Rendering.ShadowCastingMode.Off; }
			set { shadowCastingMode = value ? Rendering.ShadowCastingMode.On : Rendering.ShadowCastingMode.Off; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class Shader : Object {
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name) {
			// Any name yields a shader here; Unity returns null for unknown ones.
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object {
		public Shader shader;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string name, Texture texture) { textures[name] = texture; }
		public Texture GetTexture(string name) { textures.TryGetValue(name, out Texture t); return t; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
	}

	// Plays until stopped; no particles are simulated
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public float startDelay;
		public Color startColor = Color.white;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class BoxCollider : Component {
		public Vector3 size = Vector3.one, center;
		public bool isTrigger;
	}

	public struct LayerMask {
		// The project's layer names, index = layer number; the host may change them
		public static List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : layers.IndexOf(name);
	}
}
