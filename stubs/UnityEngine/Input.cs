// Stand-in for Unity's Input, PlayerPrefs, Resources and JsonUtility: the host sets the input for one frame;
// PlayerPrefs live in a file. Plain engine part, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt, Mouse0, Mouse1, Mouse2
	}
	public enum TouchPhase { Began }
	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> (), held = new HashSet<KeyCode> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		static Touch[] touch_list = new Touch[0];
		public static Vector3 mousePosition { get; private set; }

		// The host's part: what the player does in the next frame.
		public static void PressKey (KeyCode k) { pressed.Add (k); held.Add (k); }
		public static void HoldKey (KeyCode k) { held.Add (k); }
		public static void SetAxis (string name, float value) { axes [name] = value; }
		public static void SetMousePosition (Vector3 p) { mousePosition = p; }
		public static void SetTouches (params Touch[] t) { touch_list = t; }
		/// <summary>
		/// All input, held keys included, is cleared after each frame, so the host must set a held
		/// key again for every frame. In Unity, GetKey stays true until the key is released.
		/// </summary>
		internal static void EndFrame () { pressed.Clear (); held.Clear (); axes.Clear (); touch_list = new Touch[0]; }

		public static bool GetKey (KeyCode k) => held.Contains (k);
		public static bool GetKeyDown (KeyCode k) => pressed.Contains (k);
		/// <summary>
		/// Key-up answers true in the frame a key was pressed, unlike Unity, which reports the
		/// frame it is released.
		/// </summary>
		public static bool GetKeyUp (KeyCode k) => pressed.Contains (k);
		public static Touch[] touches => touch_list;
		public static float GetAxis (string name)
		{
			if (axes.TryGetValue (name, out float v)) return v;
			// The axis jumps straight to 1, 0 or -1 from the keys, while Unity's default axes ramp
			// toward the value.
			if (name == "Vertical") return Key (KeyCode.W, KeyCode.UpArrow) - Key (KeyCode.S, KeyCode.DownArrow);
			if (name == "Horizontal") return Key (KeyCode.D, KeyCode.RightArrow) - Key (KeyCode.A, KeyCode.LeftArrow);
			return 0;
		}
		static float Key (KeyCode a, KeyCode b) => GetKey (a) || GetKey (b) ? 1 : 0;
	}

	public static class PlayerPrefs
	{
		// The file's path: $PLAYERPREFS_PATH, by default PlayerPrefs.json in the working folder.
		static Dictionary<string, JsonElement> data;
		static string FilePath => Environment.GetEnvironmentVariable ("PLAYERPREFS_PATH") ?? "PlayerPrefs.json";
		static Dictionary<string, JsonElement> Data {
			get {
				if (data == null)
					data = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (FilePath)) : new Dictionary<string, JsonElement> ();
				return data;
			}
		}
		internal static void Reload () { data = null; }
		/// <summary>
		/// Each setter rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set (string key, object v) { Data [key] = JsonSerializer.SerializeToElement (v); Save (); }
		public static void Save () => File.WriteAllText (FilePath, JsonSerializer.Serialize (Data));
		public static bool HasKey (string key) => Data.ContainsKey (key);
		public static void DeleteKey (string key) { Data.Remove (key); Save (); }
		public static void SetInt (string key, int v) => Set (key, v);
		public static void SetFloat (string key, float v) => Set (key, v);
		public static void SetString (string key, string v) => Set (key, v);
		public static int GetInt (string key, int def = 0) => Data.TryGetValue (key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32 (out int v) ? v : def;
		public static float GetFloat (string key, float def = 0) => Data.TryGetValue (key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle () : def;
		public static string GetString (string key, string def = "") => Data.TryGetValue (key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString () : def;
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset (string text) { this.text = text; }
	}

	public static class Resources
	{
		// Data files ship in the Resources folder beside the program: $RESOURCES_PATH overrides it.
		static string Folder => Environment.GetEnvironmentVariable ("RESOURCES_PATH") ?? Path.Combine (AppContext.BaseDirectory, "Resources");
		public static Object Load (string path, Type type)
		{
			// Only text assets load, and any other requested type gives null, unlike Unity, which
			// loads textures, prefabs and other assets too.
			if (type != typeof (TextAsset) && type != typeof (Object)) return null;
			string dir = Path.Combine (Folder, Path.GetDirectoryName (path) ?? "");
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			return file == null ? null : new TextAsset (File.ReadAllText (file)) { name = Path.GetFileName (path) };
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T> (string json) => (T)Read (JsonNode.Parse (json), typeof (T), null);
		public static void FromJsonOverwrite (string json, object target) => Fill (JsonNode.Parse (json).AsObject (), target);
		public static string ToJson (object o) => Write (o).ToJsonString ();

		static IEnumerable<FieldInfo> Fields (Type t)
		{
			if (t.Assembly == typeof (Object).Assembly) return t.GetFields (BindingFlags.Instance | BindingFlags.Public);
			return OwnFields (t);
		}
		static IEnumerable<FieldInfo> OwnFields (Type t)
		{
			for (Type x = t; x != null && x != typeof (object) && x.Assembly != typeof (Object).Assembly; x = x.BaseType)
				foreach (FieldInfo f in x.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField> () != null) && !typeof (Object).IsAssignableFrom (f.FieldType)) yield return f;
		}
		static void Fill (JsonObject o, object target)
		{
			foreach (FieldInfo f in Fields (target.GetType ()))
				if (o.TryGetPropertyValue (f.Name, out JsonNode n)) f.SetValue (target, Read (n, f.FieldType, f.GetValue (target)));
		}
		static object Read (JsonNode n, Type t, object old)
		{
			if (n == null) return t.IsValueType ? Activator.CreateInstance (t) : null;
			if (t == typeof (string)) return n.GetValue<string> ();
			if (t == typeof (bool)) return n.GetValue<bool> ();
			if (t.IsEnum) return Enum.ToObject (t, n.GetValue<int> ());
			if (t.IsPrimitive) return Convert.ChangeType (n.GetValue<double> (), t);
			if (typeof (Object).IsAssignableFrom (t)) return null;
			if (t.IsArray) {
				JsonArray a = n.AsArray ();
				Array r = Array.CreateInstance (t.GetElementType (), a.Count);
				for (int i = 0; i < a.Count; i++) r.SetValue (Read (a [i], t.GetElementType (), null), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList r = (IList)Activator.CreateInstance (t);
				foreach (JsonNode e in n.AsArray ()) r.Add (Read (e, t.GetGenericArguments () [0], null));
				return r;
			}
			object v = old ?? (t.IsValueType ? Activator.CreateInstance (t) : Activator.CreateInstance (t, true));
			Fill (n.AsObject (), v);
			return v;
		}
		static JsonNode Write (object v)
		{
			if (v == null || v is Object) return null;
			Type t = v.GetType ();
			if (v is string || v is bool || t.IsPrimitive) return JsonValue.Create (v is float f ? (double)(decimal)f : v);
			if (t.IsEnum) return JsonValue.Create ((int)v);
			if (v is IList l) { JsonArray a = new JsonArray (); foreach (object e in l) a.Add (Write (e)); return a; }
			JsonObject o = new JsonObject ();
			foreach (FieldInfo f in Fields (t)) o [f.Name] = Write (f.GetValue (v));
			return o;
		}
	}
}
