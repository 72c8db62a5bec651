// Stand-in for Unity's rendering, sound and animation components: they only store what is set
// (no drawing, no sound). Plain engine part, not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D (int w, int h) { } public Texture2D () { } }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public Material () { }
		T Get<T> (string n) => values.TryGetValue (n, out object v) ? (T)v : default;
		public Color color { get { return values.ContainsKey ("_Color") ? GetColor ("_Color") : Color.white; } set { SetColor ("_Color", value); } }
		public Texture mainTexture { get { return GetTexture ("_MainTex"); } set { SetTexture ("_MainTex", value); } }
		public void SetColor (string n, Color c) => values [n] = c;
		public Color GetColor (string n) => Get<Color> (n);
		public void SetFloat (string n, float f) => values [n] = f;
		public void SetTexture (string n, Texture t) => values [n] = t;
		public Texture GetTexture (string n) => Get<Texture> (n);
		public void SetTextureOffset (string n, Vector2 o) => values [n + "_ST"] = o;
		public Vector2 GetTextureOffset (string n) => Get<Vector2> (n + "_ST");
	}

	public class Mesh : Object
	{
		List<int[]> sub = new List<int[]> { new int[0] };
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int subMeshCount { get { return sub.Count; } set { while (sub.Count < value) sub.Add (new int[0]); if (sub.Count > value) sub.RemoveRange (value, sub.Count - value); } }
		public int[] triangles { get { return sub.SelectMany (s => s).ToArray (); } set { sub = new List<int[]> { value }; } }
		public int[] GetTriangles (int i) => sub [i];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Returns the shared mesh itself; Unity's mesh getter instead gives this filter its own
		/// copy of the mesh the first time it is read.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial { get { return sharedMaterials.FirstOrDefault (); } set { sharedMaterials = new [] { value }; } }
		/// <summary>
		/// Returns the first shared material itself, so a change reaches every renderer that shares
		/// it; Unity's material getter gives this renderer its own copy on first read.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}
	public class MeshRenderer : Renderer { }

	public struct LOD
	{
		public float screenRelativeTransitionHeight;
		public Renderer[] renderers;
		public LOD (float height, Renderer[] renderers) { screenRelativeTransitionHeight = height; this.renderers = renderers; }
	}
	public class LODGroup : Component
	{
		LOD[] lods = new LOD[0];
		public int lodCount => lods.Length;
		public void SetLODS (LOD[] l) { lods = l; }
		/// <summary>
		/// Does nothing in this stub; Unity recomputes the group's bounds from its renderers.
		/// </summary>
		public void RecalculateBounds () { }
	}

	public class TerrainData : Object { public Vector3 size; }
	public class Terrain : Behaviour { public TerrainData terrainData; }

	public class Light : Behaviour { public float intensity = 1; }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;
		public static Camera main => GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> ();
		/// <summary>
		/// Always the main camera here; in Unity this is the camera rendering at that moment.
		/// </summary>
		public static Camera current => main;
		// A pinhole camera looking along its forward axis; the screen's origin is at the bottom left.
		public Ray ScreenPointToRay (Vector3 p)
		{
			if (orthographic) {
				Vector3 o = new Vector3 ((p.x / Screen.width - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height, (p.y / Screen.height - 0.5f) * 2 * orthographicSize, 0);
				return new Ray (transform.TransformPoint (o), transform.forward);
			}
			float h = Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = new Vector3 ((p.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * h, 1);
			return new Ray (transform.position, transform.TransformDirection (d));
		}
		public Vector3 WorldToScreenPoint (Vector3 w)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (w - transform.position);
			if (orthographic)
				return new Vector3 ((l.x / (2 * orthographicSize * Screen.width / Screen.height) + 0.5f) * Screen.width, (l.y / (2 * orthographicSize) + 0.5f) * Screen.height, l.z);
			float h = Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad), z = Math.Abs (l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3 ((l.x / z / (h * Screen.width / Screen.height) + 1) * 0.5f * Screen.width, (l.y / z / h + 1) * 0.5f * Screen.height, l.z);
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static float fogStartDistance;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		// Every clip played at a point, for the host to read.
		public static readonly List<AudioClip> played_at_point = new List<AudioClip> ();
		public void Play () { isPlaying = true; }
		public static void PlayClipAtPoint (AudioClip c, Vector3 p) => played_at_point.Add (c);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public void SetInteger (string n, int v) => values [n] = v;
		public int GetInteger (string n) => values.TryGetValue (n, out object v) ? (int)v : 0;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine (Vector3 a, Vector3 b) { }
	}
}
