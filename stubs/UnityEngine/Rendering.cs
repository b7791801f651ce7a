// Stand-in for Unity's rendering side. Nothing is drawn: renderers, materials, meshes, textures,
// text meshes, lights, particles and animations keep their state so the code can read it back.
// A camera's projection maths (ScreenPointToRay, WorldToScreenPoint ...) is real.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new Shader here, so a missing shader is never reported; Unity returns
		/// null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public int renderQueue = 2000;
		/// <summary>
		/// Always true here; Unity reports whether the shader can run on the current graphics card.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public int renderQueue = 2000;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			if (source == null) return;
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.props) props[p.Key] = p.Value;
		}
		/// <summary>
		/// The shader source text is ignored, leaving shader null and no properties; Unity builds
		/// the material from that text.
		/// </summary>
		public Material(string contents) { }
		internal override Object CloneAsset() { Material m = new Material(this); return m; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		T Get<T>(string k, T def) { object v; return props.TryGetValue(k, out v) && v is T ? (T)v : def; }
		public bool HasProperty(string name) { return props.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetColor(string name, Color c) { props[name] = c; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetFloat(string name, float v) { props[name] = v; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTexture(string name, Texture t) { props[name] = t; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_offset", Vector2.zero); }
		public void SetTextureOffset(string name, Vector2 v) { props[name + "_ST_offset"] = v; }
		public Vector2 GetTextureScale(string name) { return Get(name + "_ST_scale", Vector2.one); }
		public void SetTextureScale(string name, Vector2 v) { props[name + "_ST_scale"] = v; }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public void SetVector(string name, Vector4 v) { props[name] = v; }
		public void CopyPropertiesFromMaterial(Material m) { foreach (KeyValuePair<string, object> p in m.props) props[p.Key] = p.Value; }
	}

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33 }

	public class Texture : Object
	{
		internal int m_width, m_height;
		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
		public int anisoLevel = 1;
		public float mipMapBias;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format = TextureFormat.RGBA32;
		public int mipmapCount = 1;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_width = width; m_height = height; this.format = format;
			pixels = new Color[Math.Max(0, width * height)];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(0.804f, 0.804f, 0.804f, 0.804f);
		}
		internal override Object CloneAsset() { Texture2D t = (Texture2D)base.CloneAsset(); t.pixels = (Color[])pixels.Clone(); return t; }
		public Color GetPixel(int x, int y)
		{
			if (pixels.Length == 0) return Color.clear;
			x = Mathf.Clamp(x, 0, m_width - 1); y = Mathf.Clamp(y, 0, m_height - 1);
			return pixels[y * m_width + x];
		}
		public Color GetPixelBilinear(float u, float v)
		{
			if (pixels.Length == 0) return Color.clear;
			float fx = u * m_width - 0.5f, fy = v * m_height - 0.5f;
			int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
			float tx = fx - x0, ty = fy - y0;
			Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx), b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(a, b, ty);
		}
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_width && y < m_height) pixels[y * m_width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		/// <summary>
		/// The mip level is ignored and the full-size pixels are returned; Unity returns the
		/// smaller array for that level.
		/// </summary>
		public Color[] GetPixels(int mip) { return GetPixels(); }
		public Color[] GetPixels(int x, int y, int w, int h)
		{
			Color[] r = new Color[w * h];
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] c) { if (c.Length == pixels.Length) pixels = (Color[])c.Clone(); else throw new ArgumentException("Array size must be at least width*height"); }
		public void SetPixels(Color[] c, int mip) { SetPixels(c); }
		public void SetPixels(int x, int y, int w, int h, Color[] c) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, c[j * w + i]); }
		public Color32[] GetPixels32() { Color32[] r = new Color32[pixels.Length]; for (int i = 0; i < r.Length; i++) r[i] = pixels[i]; return r; }
		public void SetPixels32(Color32[] c) { for (int i = 0; i < c.Length && i < pixels.Length; i++) pixels[i] = c[i]; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int w, int h) { m_width = w; m_height = h; pixels = new Color[w * h]; return true; }
		public bool Resize(int w, int h, TextureFormat f, bool mip) { format = f; return Resize(w, h); }
		public void Compress(bool highQuality) { }
		/// <summary>
		/// Returns raw RGBA bytes, four per pixel in row order, with no PNG header or compression,
		/// unlike Unity, which writes a PNG file.
		/// </summary>
		public byte[] EncodeToPNG() { byte[] b = new byte[pixels.Length * 4]; Color32[] c = GetPixels32(); for (int i = 0; i < c.Length; i++) { b[i * 4] = c[i].r; b[i * 4 + 1] = c[i].g; b[i * 4 + 2] = c[i].b; b[i * 4 + 3] = c[i].a; } return b; }
		/// <summary>
		/// Nothing is decoded and the size stays unchanged; any non-empty array counts as success,
		/// where Unity decodes PNG or JPG data and resizes the texture.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		/// <summary>
		/// Copies nothing into the texture; Unity reads the screen or the active RenderTexture into
		/// it.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int w, int h, int depth) { m_width = w; m_height = h; }
		public static RenderTexture active;
	}

	public class Renderer : Component
	{
		bool m_enabled = true;
		Material[] m_materials = new Material[0];
		[NonSerialized] bool instanced;
		public bool castShadows = true, receiveShadows = true;
		public int lightmapIndex = -1;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		internal override bool EnabledFlag { get { return m_enabled; } }
		internal override void AfterCopy(Component source) { m_enabled = ((Renderer)source).m_enabled; }
		/// <summary>
		/// Only the enabled flag and the object's activity are checked; Unity also requires the
		/// renderer to be seen by some camera.
		/// </summary>
		public bool isVisible { get { return m_enabled && gameObject.activeInHierarchy; } }
		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); } }
		// the first read of material gives this renderer its own copy, as in Unity
		public Material material
		{
			get
			{
				if (m_materials.Length == 0) return null;
				if (!instanced && m_materials[0] != null) { m_materials[0] = new Material(m_materials[0]) { name = m_materials[0].name + " (Instance)" }; instanced = true; }
				return m_materials[0];
			}
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials
		{
			get
			{
				if (!instanced) { for (int i = 0; i < m_materials.Length; i++) if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" }; instanced = true; }
				return (Material[])m_materials.Clone();
			}
			set { sharedMaterials = value; instanced = true; }
		}
		public virtual Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				Bounds lb = f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Bounds b = new Bounds(transform.TransformPoint(lb.center), Vector3.zero);
				Vector3 h = lb.extents;
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(lb.center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
				return b;
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones; public bool updateWhenOffscreen; }
	public class ParticleRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5, startWidth = 1, endWidth = 1; public bool autodestruct; }
	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		internal Vector3[] positions = new Vector3[2];
		public void SetVertexCount(int n) { System.Array.Resize(ref positions, n); }
		public void SetPosition(int i, Vector3 p) { positions[i] = p; }
		public void SetWidth(float s, float e) { }
		public void SetColors(Color s, Color e) { }
	}

	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0], m_normals = new Vector3[0];
		Vector2[] m_uv = new Vector2[0], m_uv2 = new Vector2[0];
		Color[] m_colors = new Color[0];
		Vector4[] m_tangents = new Vector4[0];
		int[] m_triangles = new int[0];
		Bounds m_bounds;
		public Mesh() { }
		internal override Object CloneAsset()
		{
			Mesh m = new Mesh();
			m.m_vertices = (Vector3[])m_vertices.Clone(); m.m_normals = (Vector3[])m_normals.Clone();
			m.m_uv = (Vector2[])m_uv.Clone(); m.m_uv2 = (Vector2[])m_uv2.Clone(); m.m_colors = (Color[])m_colors.Clone();
			m.m_tangents = (Vector4[])m_tangents.Clone(); m.m_triangles = (int[])m_triangles.Clone(); m.m_bounds = m_bounds;
			return m;
		}
		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); RecalculateBounds(); } }
		public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } set { m_normals = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])(value ?? new Vector2[0]).Clone(); } }
		public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
		public Vector2[] uv2 { get { return (Vector2[])m_uv2.Clone(); } set { m_uv2 = (Vector2[])(value ?? new Vector2[0]).Clone(); } }
		public Color[] colors { get { return (Color[])m_colors.Clone(); } set { m_colors = (Color[])(value ?? new Color[0]).Clone(); } }
		public Color32[] colors32
		{
			get { Color32[] r = new Color32[m_colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_colors[i]; return r; }
			set { m_colors = new Color[value.Length]; for (int i = 0; i < value.Length; i++) m_colors[i] = value[i]; }
		}
		public Vector4[] tangents { get { return (Vector4[])m_tangents.Clone(); } set { m_tangents = (Vector4[])(value ?? new Vector4[0]).Clone(); } }
		public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])(value ?? new int[0]).Clone(); } }
		public int vertexCount { get { return m_vertices.Length; } }
		/// <summary>
		/// Always one submesh; the setter and the submesh argument of GetTriangles and SetTriangles
		/// are ignored.
		/// </summary>
		public int subMeshCount { get { return 1; } set { } }
		public int[] GetTriangles(int submesh) { return triangles; }
		public void SetTriangles(int[] t, int submesh) { triangles = t; }
		public Bounds bounds { get { return m_bounds; } set { m_bounds = value; } }
		public void Clear() { m_vertices = new Vector3[0]; m_normals = new Vector3[0]; m_uv = new Vector2[0]; m_uv2 = new Vector2[0]; m_colors = new Color[0]; m_tangents = new Vector4[0]; m_triangles = new int[0]; m_bounds = new Bounds(); }
		public void RecalculateBounds()
		{
			if (m_vertices.Length == 0) { m_bounds = new Bounds(); return; }
			Bounds b = new Bounds(m_vertices[0], Vector3.zero);
			foreach (Vector3 v in m_vertices) b.Encapsulate(v);
			m_bounds = b;
		}
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_vertices.Length];
			for (int i = 0; i + 2 < m_triangles.Length; i += 3)
			{
				int a = m_triangles[i], b = m_triangles[i + 1], c = m_triangles[i + 2];
				Vector3 f = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_normals = n;
		}
		public void Optimize() { }
		public void MarkDynamic() { }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;
		[NonSerialized] bool instanced;
		public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; instanced = false; } }
		// the first read of mesh gives this filter its own copy, as in Unity
		public Mesh mesh
		{
			get
			{
				if (m_mesh == null) { m_mesh = new Mesh(); instanced = true; }
				else if (!instanced) { Mesh m = (Mesh)m_mesh.CloneAsset(); m.name = m_mesh.name + " Instance"; m_mesh = m; instanced = true; }
				return m_mesh;
			}
			set { m_mesh = value; instanced = true; }
		}
	}

	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public class Font : Object
	{
		public Material material;
		/// <summary>
		/// Every character is reported present; Unity checks the font's glyphs.
		/// </summary>
		public bool HasCharacter(char c) { return true; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1, lineSpacing = 1, offsetZ, tabSize = 4;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
		public bool richText = true;
	}

	public class GUIElement : Behaviour
	{
		/// <summary>
		/// Always false, and GetScreenRect below is always empty; Unity tests and returns the
		/// element's screen rectangle.
		/// </summary>
		public bool HitTest(Vector3 screenPosition) { return false; }
		public Rect GetScreenRect() { return new Rect(); }
	}
	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material;
		public Font font;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float lineSpacing = 1;
		public int fontSize;
		public FontStyle fontStyle;
		public Color color = Color.white;
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public int border;
	}
	public class GUILayer : Behaviour { }
	public class Skybox : Behaviour { public Material material; }
	public class LensFlare : Behaviour { public float brightness = 1; public Color color = Color.white; }

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum LightType { Spot = 0, Directional = 1, Point = 2 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1, range = 10, spotAngle = 30;
		public LightShadows shadows;
		public int cullingMask = -1;
	}

	public class Projector : Behaviour
	{
		public float nearClipPlane = 0.1f, farClipPlane = 100, fieldOfView = 60, aspectRatio = 1, orthographicSize = 2;
		public bool orthographic;
		public Material material;
		public int ignoreLayers;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0.02f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public float[] layerCullDistances = new float[32];
		public bool useOcclusionCulling = true;

		public static Camera main
		{
			get
			{
				Camera best = null;
				foreach (Object o in Engine.LiveObjects(typeof(Camera), false))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.CompareTag("MainCamera") && (best == null || c.depth < best.depth)) best = c;
				}
				return best;
			}
		}
		/// <summary>
		/// Gives the main camera; Unity gives the camera that is rendering at that moment.
		/// </summary>
		public static Camera current { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> l = new List<Camera>();
				foreach (Object o in Engine.LiveObjects(typeof(Camera), false)) if (((Camera)o).enabled) l.Add((Camera)o);
				return l.ToArray();
			}
		}
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		/// <summary>
		/// The setter is ignored, so aspect always follows pixelRect; in Unity a set aspect stays
		/// until ResetAspect, which does nothing here.
		/// </summary>
		public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1; } set { } }
		/// <summary>
		/// Always zero; Unity gives the camera's speed from its movement.
		/// </summary>
		public Vector3 velocity { get { return Vector3.zero; } }

		public Matrix4x4 worldToCameraMatrix
		{
			get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
		}
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (orthographic) { float h = orthographicSize, w = h * aspect; return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane); }
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
		}

		// viewport (0..1, 0..1, distance along the view) from a world point
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (orthographic)
			{
				float h = orthographicSize, w = h * aspect;
				return new Vector3(l.x / (2 * w) + 0.5f, l.y / (2 * h) + 0.5f, l.z);
			}
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3(l.x / (z * t * aspect) * 0.5f + 0.5f, l.y / (z * t) * 0.5f + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 l;
			if (orthographic)
			{
				float h = orthographicSize, w = h * aspect;
				l = new Vector3((v.x - 0.5f) * 2 * w, (v.y - 0.5f) * 2 * h, v.z);
			}
			else
			{
				float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				l = new Vector3((v.x - 0.5f) * 2 * v.z * t * aspect, (v.y - 0.5f) * 2 * v.z * t, v.z);
			}
			return transform.position + transform.rotation * l;
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect p = pixelRect; return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect p = pixelRect; return new Vector3((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic)
			{
				Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
				return new Ray(o, transform.forward);
			}
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1));
			return new Ray(transform.position, far - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
		public void Render() { }
		public void ResetAspect() { }
		/// <summary>
		/// Copies only these eight settings; Unity copies all of the other camera's settings and
		/// also its transform and layer.
		/// </summary>
		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane;
			orthographic = other.orthographic; orthographicSize = other.orthographicSize; depth = other.depth; cullingMask = other.cullingMask; rect = other.rect;
		}
	}

	// ---- particles ----
	public class ParticleEmitter : Component
	{
		bool m_enabled = true;
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3, maxEnergy = 3, minEmission = 50, maxEmission = 50;
		public float emitterVelocityScale = 0.05f, angularVelocity, rndAngularVelocity;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public bool useWorldSpace = true, rndRotation;
		[NonSerialized] int count;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		internal override bool EnabledFlag { get { return m_enabled; } }
		public int particleCount { get { return count; } }
		public void Emit() { count += (int)Random.Range(minEmission, maxEmission); }
		public void Emit(int n) { count += n; }
		public void Emit(Vector3 pos, Vector3 vel, float size, float energy, Color color) { count++; }
		public void ClearParticles() { count = 0; }
		public void Simulate(float t) { }
	}
	public class ParticleAnimator : Component
	{
		public bool autodestruct, doesAnimateColor;
		public Vector3 force, rndForce, worldRotationAxis, localRotationAxis;
		public float damping = 1, sizeGrow;
		public Color[] colorAnimation = new Color[5];
	}
	public class ParticleSystem : Component
	{
		public float emissionRate = 10, startSpeed = 5, startSize = 1, startLifetime = 5, duration = 5, playbackSpeed = 1, startDelay, gravityModifier;
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public Color startColor = Color.white;
		[NonSerialized] bool playing;
		[NonSerialized] int count;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public int particleCount { get { return count; } }
		public void Play() { playing = true; }
		/// <summary>
		/// withChildren is ignored, so child particle systems are not played; the Stop overload
		/// below does the same.
		/// </summary>
		public void Play(bool withChildren) { Play(); }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { Stop(); }
		/// <summary>
		/// Pause sets the same state as Stop, so a paused system reports isStopped; in Unity a
		/// paused system is not stopped.
		/// </summary>
		public void Pause() { playing = false; }
		public void Clear() { count = 0; }
		public void Emit(int n) { count += n; }
		public bool IsAlive() { return playing || count > 0; }
		internal override void OnEngineEnable() { if (playOnAwake) playing = true; }
	}

	// ---- animation ----
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		public float frameRate = 30;
	}

	public class AnimationState : TrackedReference
	{
		internal AnimationClip m_clip;
		internal bool playing;
		public bool enabled;
		public float weight = 1, speed = 1, time;
		public WrapMode wrapMode;
		public int layer;
		public AnimationBlendMode blendMode;
		public string name = "";
		public AnimationClip clip { get { return m_clip; } }
		public float length { get { return m_clip != null ? m_clip.length : 0; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		public float normalizedSpeed { get { return length > 0 ? speed / length : 0; } set { speed = value * length; } }
		public void AddMixingTransform(Transform mix) { }
	}
	public class TrackedReference { }

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		[NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip[] clips = new AnimationClip[0];

		AnimationState State(string name)
		{
			AnimationState s = states.Find(x => x.name == name);
			if (s == null)
			{
				AnimationClip c = null;
				if (clip != null && clip.name == name) c = clip;
				foreach (AnimationClip k in clips) if (k != null && k.name == name) c = k;
				if (c == null) return null;
				s = new AnimationState { name = name, m_clip = c, wrapMode = c.wrapMode };
				states.Add(s);
			}
			return s;
		}
		public AnimationState this[string name] { get { return State(name); } }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = states.Find(x => x.name == name); return s != null && s.playing; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) { AnimationState s = State(name); if (s == null) return false; foreach (AnimationState o in states) o.playing = false; s.playing = true; s.enabled = true; s.time = 0; return true; }
		public bool Play(string name, PlayMode mode) { return Play(name); }
		/// <summary>
		/// No fade is done: the clip starts at once from time zero, every other state stops, and
		/// the fade length and mode are ignored.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name); }
		/// <summary>
		/// Unity's Blend plays the clip alongside the others; here it stops them like Play.
		/// </summary>
		public void Blend(string name) { Play(name); }
		public void Blend(string name, float weight, float fade) { Play(name); }
		/// <summary>
		/// The clip plays at once instead of after the current one ends, and the existing state is
		/// returned where Unity makes a queued copy.
		/// </summary>
		public AnimationState PlayQueued(string name) { Play(name); return State(name); }
		public AnimationState CrossFadeQueued(string name) { Play(name); return State(name); }
		public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = states.Find(x => x.name == name); if (s != null) { s.playing = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		public void Rewind(string name) { AnimationState s = State(name); if (s != null) s.time = 0; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string name) { if (c == null) return; c.name = name; AnimationClip[] n = new AnimationClip[clips.Length + 1]; clips.CopyTo(n, 0); n[clips.Length] = c; clips = n; }
		/// <summary>
		/// Only the state is dropped; the clip stays in clips and in GetClipCount, so the next
		/// lookup of that name builds a fresh state, whereas Unity removes the clip.
		/// </summary>
		public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }
		public int GetClipCount() { return clips.Length; }
		public IEnumerator GetEnumerator() { foreach (AnimationClip c in clips) State(c.name); if (clip != null) State(clip.name); return new List<AnimationState>(states).GetEnumerator(); }
		internal override void OnEngineEnable() { if (playAutomatically && clip != null && !isPlaying) Play(); }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public int tangentMode;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; tangentMode = 0; }
		public Keyframe(float time, float value, float inT, float outT) { this.time = time; this.value = value; inTangent = inT; outTangent = outT; tangentMode = 0; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public WrapMode preWrapMode, postWrapMode;
		public AnimationCurve() { keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] k) { keys = (Keyframe[])(k ?? new Keyframe[0]).Clone(); }
		public int length { get { return keys.Length; } }
		public Keyframe this[int i] { get { return keys[i]; } }
		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		/// <summary>
		/// A key at a time already used is added beside the old one; Unity rejects it and returns
		/// -1.
		/// </summary>
		public int AddKey(Keyframe k)
		{
			List<Keyframe> l = new List<Keyframe>(keys); l.Add(k); l.Sort((a, b) => a.time.CompareTo(b.time));
			keys = l.ToArray(); return l.IndexOf(k);
		}
		/// <summary>
		/// preWrapMode and postWrapMode are ignored: outside the keys the first or last value is
		/// held, where Unity can loop or ping-pong the curve.
		/// </summary>
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			if (t >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			for (int i = 0; i < keys.Length - 1; i++)
			{
				Keyframe a = keys[i], b = keys[i + 1];
				if (t > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0) return b.value;
				float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				// cubic Hermite with the keys' tangents
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			float s = (v1 - v0) / (t1 - t0);
			return new AnimationCurve(new Keyframe(t0, v0, 0, s), new Keyframe(t1, v1, s, 0));
		}
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
		public static void DrawSphere(Vector3 c, float r) { }
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawCube(Vector3 c, Vector3 s) { }
		public static void DrawIcon(Vector3 c, string n) { }
	}
}
