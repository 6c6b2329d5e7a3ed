// Stand-in for the game engine (UnityEngine): cameras (orthographic screen mapping), meshes, renderers, materials, particles, gizmos, layers. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public int cullingMask = -1;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		// Orthographic mapping around the camera's position (its rotation is not applied); z is the distance from the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// The orthographic flag is never read, so a perspective camera maps the same way here.
			// The engine projects a perspective camera through its frustum.
			float unit = orthographicSize / (Screen.height * 0.5f);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width * 0.5f) * unit, c.y + (p.y - Screen.height * 0.5f) * unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height * 0.5f);
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width * 0.5f, (p.y - c.y) / unit + Screen.height * 0.5f, p.z - c.z);
		}
	}

	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
		Vector4[] _tangents = new Vector4[0];
		Vector2[] _uv = new Vector2[0], _uv2 = new Vector2[0];
		Color[] _colors = new Color[0];
		int[] _triangles = new int[0];
		public Bounds bounds;

		/// <summary>
		/// The getters return the stored arrays themselves, so editing one changes the mesh. The
		/// engine's getters return copies.
		/// </summary>
		public Vector3[] vertices { get { return _vertices; } set { _vertices = value ?? new Vector3[0]; } }
		public Vector3[] normals { get { return _normals; } set { _normals = value ?? new Vector3[0]; } }
		public Vector4[] tangents { get { return _tangents; } set { _tangents = value ?? new Vector4[0]; } }
		public Vector2[] uv { get { return _uv; } set { _uv = value ?? new Vector2[0]; } }
		public Vector2[] uv2 { get { return _uv2; } set { _uv2 = value ?? new Vector2[0]; } }
		public Color[] colors { get { return _colors; } set { _colors = value ?? new Color[0]; } }
		public Color32[] colors32
		{
			get { return System.Array.ConvertAll(_colors, c => (Color32)c); }
			set { _colors = value == null ? new Color[0] : System.Array.ConvertAll(value, c => (Color)c); }
		}
		public int[] triangles { get { return _triangles; } set { _triangles = value ?? new int[0]; } }
		public int vertexCount { get { return _vertices.Length; } }

		public void Clear()
		{
			_vertices = new Vector3[0]; _normals = new Vector3[0]; _tangents = new Vector4[0];
			_uv = new Vector2[0]; _uv2 = new Vector2[0]; _colors = new Color[0]; _triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (_vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(_vertices[0], Vector3.zero);
			foreach (Vector3 v in _vertices) b.Encapsulate(v);
			bounds = b;
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[_vertices.Length];
			for (int i = 0; i + 2 < _triangles.Length; i += 3)
			{
				int a = _triangles[i], b = _triangles[i + 1], c = _triangles[i + 2];
				Vector3 f = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i].Normalize();
			_normals = n;
		}
	}

	public class MeshFilter : Component
	{
		Mesh _mesh;
		/// <summary>
		/// mesh and sharedMesh share one instance here. The engine's mesh getter gives the filter
		/// its own copy of a shared mesh.
		/// </summary>
		public Mesh mesh { get { if (_mesh == null) _mesh = new Mesh(); return _mesh; } set { _mesh = value; } }
		public Mesh sharedMesh { get { return _mesh; } set { _mesh = value; } }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, Color> p in source._colors) _colors[p.Key] = p.Value;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color c) { _colors[propertyName] = c; }
		public Color GetColor(string propertyName) { Color c; return _colors.TryGetValue(propertyName, out c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials = new Material[0];
		bool _instanced;

		public Material sharedMaterial
		{
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set { Material[] a = _materials.Length == 0 ? new Material[1] : (Material[])_materials.Clone(); a[0] = value; _materials = a; }
		}
		public Material[] sharedMaterials { get { return (Material[])_materials.Clone(); } set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); _instanced = false; } }

		// Reading material(s) gives this renderer its own copies, as the engine does.
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { sharedMaterial = value; _instanced = true; }
		}
		public Material[] materials { get { Instance(); return (Material[])_materials.Clone(); } set { sharedMaterials = value; _instanced = true; } }

		void Instance()
		{
			if (_instanced) return;
			_instanced = true;
			Material[] a = new Material[_materials.Length];
			for (int i = 0; i < a.Length; i++)
				if (_materials[i] != null)
				{
					a[i] = new Material(_materials[i]);
					a[i].name = _materials[i].name + " (Instance)";
				}
			_materials = a;
		}

		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				if (f == null || f.sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
				Bounds local = f.sharedMesh.bounds;
				Matrix4x4 m = transform.localToWorldMatrix;
				Bounds b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 e = local.extents;
					b.Encapsulate(m.MultiplyPoint3x4(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				}
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	// Starts playing, as a system set to play on awake does; time runs on scaled game time.
	public class ParticleSystem : Component, IEngineTicked
	{
		public float duration = 5f;
		public bool loop = true;
		public float time;
		bool _playing = true, _paused;

		public bool isPlaying { get { return _playing && !_paused; } }
		public bool isPaused { get { return _paused; } }

		public void Play(bool withChildren = true) { ForEach(withChildren, p => { p._playing = true; p._paused = false; }); }
		public void Pause(bool withChildren = true) { ForEach(withChildren, p => { p._paused = true; }); }
		public void Stop(bool withChildren = true) { ForEach(withChildren, p => { p._playing = false; p._paused = false; p.time = 0f; }); }
		/// <summary>
		/// No particles exist in this stub, so Clear does nothing. The engine removes the live
		/// particles.
		/// </summary>
		public void Clear(bool withChildren = true) { }

		void ForEach(bool withChildren, System.Action<ParticleSystem> act)
		{
			act(this);
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
					if (p != this) act(p);
		}

		void IEngineTicked.EngineTick(float scaledDelta, float unscaledDelta)
		{
			if (!isPlaying) return;
			time += scaledDelta;
			if (time < duration) return;
			if (loop && duration > 0f) time %= duration;
			else { _playing = false; time = 0f; }
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> _layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};
		static int _next = 8;

		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int mask) { LayerMask m = new LayerMask(); m.m_Mask = mask; return m; }

		// Layers other than the built-in ones get stable numbers from 8 upward, in the order first asked for.
		public static int NameToLayer(string layerName)
		{
			lock (_layers)
			{
				int layer;
				if (_layers.TryGetValue(layerName, out layer)) return layer;
				// Only once layers 8 to 31 are all taken does this give -1. The engine gives -1
				// for any name not defined in the project's layer settings.
				if (_next > 31) return -1;
				_layers[layerName] = _next;
				return _next++;
			}
		}
	}
}
