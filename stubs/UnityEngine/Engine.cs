// Stand-in for the Unity engine's player loop: the host's handle on the scene (objects, frames, Awake/Start/
// Update/LateUpdate/OnGUI, Invoke, Destroy, Instantiate). Plain engine part, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public class Invocation { public MonoBehaviour target; public string method; public float time; }
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<(Object obj, float time)> destroy_queue = new List<(Object, float)> ();
		// While the host builds a scene, Awake waits until the whole scene holds its fields (EndLoad).
		public static bool loading;
		public const float frame_time = 0.02f;

		public static IEnumerable<GameObject> Objects => objects.Where (g => !g.destroyed);

		// Clears everything, as a new run of the program would.
		public static void Reset ()
		{
			foreach (GameObject g in objects.ToList ()) g.destroyed = true;
			objects.Clear (); invokes.Clear (); destroy_queue.Clear ();
			Physics.pairs.Clear ();
			Time.Reset (); Input.EndFrame (); GUI.Reset ();
			Application.Reset (); PlayerPrefs.Reload ();
			RenderSettings.skybox = null;
		}

		// Unloads the scene: every object not kept by DontDestroyOnLoad goes.
		public static void UnloadScene ()
		{
			foreach (GameObject g in objects.Where (g => !g.keep && !g.transform.parent).ToList ()) DestroyNow (g);
			invokes.RemoveAll (i => !i.target);
			Application.Reset ();
		}

		public static void BeginLoad () { loading = true; }
		public static void EndLoad ()
		{
			loading = false;
			foreach (GameObject g in objects.ToList ())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToList ()) Wake (c);
		}

		internal static void Wake (Component c)
		{
			if (c is MonoBehaviour m && !m.awoken && !m.destroyed) {
				m.awoken = true;
				Call (m, "Awake");
				if (m.enabled) Call (m, "OnEnable");
			}
		}

		internal static void ActiveChanged (GameObject g, bool now_active)
		{
			foreach (Component c in g.GetComponentsInChildren (typeof (MonoBehaviour), true)) {
				MonoBehaviour m = (MonoBehaviour)c;
				if (!m.gameObject.activeInHierarchy && now_active) continue;
				if (now_active) { if (!loading) { if (!m.awoken) Wake (m); else if (m.enabled) Call (m, "OnEnable"); } }
				else if (m.awoken && m.enabled) Call (m, "OnDisable");
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static MethodInfo Method (Type t, string name)
		{
			if (!methods.TryGetValue ((t, name), out MethodInfo mi)) {
				for (Type x = t; x != null && mi == null; x = x.BaseType)
					mi = x.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (m => m.Name == name);
				methods [(t, name)] = mi;
			}
			return mi;
		}
		public static void Call (MonoBehaviour m, string name, params object[] args)
		{
			MethodInfo mi = Method (m.GetType (), name);
			if (mi == null) return;
			try { mi.Invoke (m, mi.GetParameters ().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw (); }
		}

		// As the engine does, an error in one script is printed and the frame goes on with the next.
		static void Run (MonoBehaviour m, string name)
		{
			try { Call (m, name); } catch (Exception e) { Debug.Log (e.GetType ().Name + ": " + e.Message + " in " + m.GetType ().Name + "." + name); }
		}

		static IEnumerable<MonoBehaviour> Live () =>
			objects.ToList ().Where (g => !g.destroyed && g.activeInHierarchy)
				.SelectMany (g => g.components.ToList ()).OfType<MonoBehaviour> ().Where (m => !m.destroyed && m.enabled);

		// One frame of the player loop.
		public static void Frame ()
		{
			Time.Advance ();
			foreach (GameObject g in objects.ToList ())
				if (!g.destroyed && g.activeInHierarchy) foreach (Component c in g.components.ToList ()) Wake (c);
			foreach (MonoBehaviour m in Live ()) if (!m.started && m.gameObject.activeInHierarchy && m.enabled) { m.started = true; Call (m, "Start"); }
			Physics.Step ();
			foreach (MonoBehaviour m in Live ()) if (m.started && m.gameObject.activeInHierarchy && m.enabled) Run (m, "Update");
			foreach (Invocation i in invokes.Where (i => i.time <= Time.time).OrderBy (i => i.time).ToList ()) {
				invokes.Remove (i);
				if (i.target && i.target.gameObject.activeInHierarchy) Run (i.target, i.method);
			}
			foreach (MonoBehaviour m in Live ()) if (m.started && m.gameObject.activeInHierarchy && m.enabled) Run (m, "LateUpdate");
			// what the frame destroyed is gone before OnGUI draws
			foreach (var d in destroy_queue.Where (d => d.time <= Time.time).ToList ()) { destroy_queue.Remove (d); DestroyNow (d.obj); }
			GUI.BeginFrame ();
			foreach (MonoBehaviour m in Live ()) if (m.started && m.gameObject.activeInHierarchy && m.enabled) Run (m, "OnGUI");
			GUI.EndFrame ();
			Input.EndFrame ();
		}
		public static void Frames (int n) { for (int i = 0; i < n; i++) Frame (); }

		internal static void DestroyNow (Object o)
		{
			if (!o) return;
			if (o is GameObject g) {
				foreach (Transform ch in g.transform.children.ToList ()) DestroyNow (ch.gameObject);
				foreach (Component c in g.components.ToList ()) { if (c is MonoBehaviour m && m.awoken) Call (m, "OnDestroy"); c.destroyed = true; }
				g.transform._parent?.children.Remove (g.transform);
				g.destroyed = true;
				objects.Remove (g);
			} else if (o is Transform t) {
				DestroyNow (t.gameObject);
			} else if (o is Component c) {
				if (c is MonoBehaviour m && m.awoken) Call (m, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			} else o.destroyed = true;
		}

		// Object.Instantiate: copies the object with its children and components; references inside
		// the copy point into the copy, references outside it stay.
		internal static Object Clone (Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			bool was_loading = loading;
			loading = true;
			GameObject copy = CloneTree (src, null, map);
			foreach (var pair in map.ToList ())
				if (pair.Key is Component from && !(from is Transform)) CopyFields (from, pair.Value, from.GetType (), map);
			copy.name = src.name + "(Clone)";
			loading = was_loading;
			if (!loading && copy.activeInHierarchy)
				foreach (Component c in copy.GetComponentsInChildren (typeof (Component))) Wake (c);
			return (Object)map [original];
		}
		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject (src.name) { tag = src.tag, layer = src.layer, active_self = src.active_self };
			map [src] = g;
			map [src.transform] = g.transform;
			Transform t = g.transform, s = src.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			if (parent) { t._parent = parent; parent.children.Add (t); }
			foreach (Component c in src.components.Skip (1).Where (c => !c.destroyed)) {
				Component n = (Component)Activator.CreateInstance (c.GetType (), true);
				n.game_object = g;
				g.components.Add (n);
				map [c] = n;
			}
			foreach (Transform ch in s.children) CloneTree (ch.gameObject, t, map);
			return g;
		}
		static void CopyFields (object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type x = type; x != null && x != typeof (Object) && x != typeof (object); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (x == typeof (Component) || x == typeof (MonoBehaviour) || f.IsNotSerialized) continue;
					if (x.Assembly != typeof (Engine).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) continue;
					f.SetValue (to, CopyValue (f.GetValue (from), map));
				}
		}
		static object CopyValue (object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType ().IsPrimitive || v.GetType ().IsEnum) return v;
			if (v is Object o) return map.TryGetValue (o, out object m) ? m : o;
			Type t = v.GetType ();
			if (t.IsValueType) return v;
			if (v is Array a) {
				Array n = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue (CopyValue (a.GetValue (i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList n = (IList)Activator.CreateInstance (t);
				foreach (object e in (IList)v) n.Add (CopyValue (e, map));
				return n;
			}
			if (t.IsSerializable && !typeof (Delegate).IsAssignableFrom (t) && !(v is IEnumerable)) {
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject (t);
				CopyFields (v, n, t, map);
				return n;
			}
			return v;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1;
		public static int frameCount { get; private set; }
		internal static void Advance ()
		{
			// Each frame advances time by a fixed 0.02 seconds times timeScale, so 50 frames make
			// one second. In Unity, deltaTime instead follows the real time a frame took.
			deltaTime = Engine.frame_time * timeScale;
			time += deltaTime;
			frameCount++;
		}
		internal static void Reset () { deltaTime = 0; time = 0; timeScale = 1; frameCount = 0; }
	}

	public static class Application
	{
		// What the game asked of the host: the scene to load next, and whether to quit.
		public static string requested_level;
		public static bool quit_requested;
		/// <summary>
		/// Only the requested name is recorded and the host must load it, whereas Unity's LoadLevel
		/// loads the scene itself.
		/// </summary>
		public static void LoadLevel (string name) { requested_level = name; }
		/// <summary>
		/// Quit only raises a flag for the host, unlike Unity, where it closes the player.
		/// </summary>
		public static void Quit () { quit_requested = true; }
		internal static void Reset () { requested_level = null; quit_requested = false; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720, while Unity reports the real window size.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error, not to Unity's console and log file.
		/// </summary>
		public static void Log (object message) => Console.Error.WriteLine (message);
	}
}
