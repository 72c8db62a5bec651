using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host: builds the scene named by the first argument, runs the frame loop and reads commands.
public static class Host
{
	public static void Main (string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Load (args.Length > 0 ? args [0] : "map");
		Console.WriteLine ("scene " + Scenes.current + "; commands: click CAPTION, tap X Y, key NAME, axis NAME VALUE, frames N, call METHOD [ARGS], set OBJECT FIELD VALUE, show NAME, screen, quit");
		string line;
		while ((line = Console.ReadLine ()) != null && !Application.quit_requested) {
			string[] w = line.Trim ().Split (' ', 2);
			string arg = w.Length > 1 ? w [1].Trim () : "";
			try {
				switch (w [0]) {
				case "quit": return;
				case "frames": Frames (int.Parse (arg)); break;
				case "key": Input.PressKey (Enum.Parse<KeyCode> (arg, true)); Frames (1); break;
				case "axis": int k = arg.LastIndexOf (' '); Input.SetAxis (arg [..k], float.Parse (arg [(k + 1)..])); Frames (1); break;
				case "click": if (!Click (arg)) Console.WriteLine ("no button " + arg); break;
				case "tap": string[] xy = arg.Split (' '); Input.SetMousePosition (new Vector3 (float.Parse (xy [0]), float.Parse (xy [1]))); Input.PressKey (KeyCode.Mouse0); Frames (1); break;
				case "call": Console.WriteLine (CallMethod (arg)); break;
				case "show": Show (arg); break;
				case "set": Console.WriteLine (SetField (arg)); break;
				case "screen": Console.Write (Screen ()); break;
				case "": break;
				default: Console.WriteLine ("unknown command " + w [0]); break;
				}
			} catch (Exception e) { Console.WriteLine ("error: " + e.Message); }
		}
	}

	public static void Load (string scene)
	{
		Engine.UnloadScene ();
		Scenes.Build (scene);
		Frames (1);
	}

	// Runs frames; a level that the game asks for is built before the next frame.
	public static void Frames (int n)
	{
		for (int i = 0; i < n && !Application.quit_requested; i++) {
			Engine.Frame ();
			string level = Application.requested_level;
			if (level != null) {
				Application.requested_level = null;
				string scene = Scenes.ForLevel (level);
				Console.WriteLine ("load level " + level + " -> " + scene);
				if (scene != null) { Engine.UnloadScene (); Scenes.Build (scene); }
			}
		}
	}

	// Clicks the middle of the drawn button with that caption (or of the button under a label with
	// that text), or else presses the active canvas (UI) button of that name as the event system does,
	// and runs two frames: the press in the first, its Update in the second.
	public static bool Click (string caption)
	{
		var drawn = GUI.last_frame;
		var button = drawn.FirstOrDefault (d => d.kind == "button" && d.text == caption);
		if (button == null) {
			var label = drawn.FirstOrDefault (d => d.text == caption);
			if (label != null) button = drawn.LastOrDefault (d => d.kind == "button" && d.rect.Contains (label.rect.center));
			if (button != null) button = new GUI.Drawn { rect = new Rect (label.rect.center.x, label.rect.center.y, 0, 0) };
		}
		UnityEngine.UI.Button ui = Engine.Objects.Where (g => g.name == caption && g.activeInHierarchy).Select (g => g.GetComponent<UnityEngine.UI.Button> ()).FirstOrDefault (b => b);
		if (button != null) GUI.Click (button.rect.center);
		else if (ui) ui.onClick.Invoke ();
		else return false;
		Frames (2);
		return true;
	}

	public static string Screen () =>
		string.Concat (GUI.last_frame.Where (d => d.text != "" || d.kind == "button")
			.Select (d => $"[{d.kind}] {d.text} @{d.rect.x:F0},{d.rect.y:F0}\n"));

	// What the editor's inspector buttons (or SendMessage) do: a public method of the scene's components by name.
	// TYPE.METHOD names the component's type.
	public static string CallMethod (string text)
	{
		string[] w = text.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int dot = w [0].IndexOf ('.');
		string type = w [0] [..Math.Max (dot, 0)], name = w [0] [(dot + 1)..];
		foreach (GameObject g in Engine.Objects.ToList ())
			foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour> ()) {
				MethodInfo mi = (type == "" || m.GetType ().Name == type) ? m.GetType ().GetMethods ().FirstOrDefault (x => x.Name == name && x.GetParameters ().Count (p => !p.IsOptional) <= w.Length - 1 && x.GetParameters ().Length >= w.Length - 1 && x.DeclaringType.Assembly == m.GetType ().Assembly) : null;
				if (mi == null) continue;
				object[] args = mi.GetParameters ().Select ((p, i) => i + 1 < w.Length ? Value (w [i + 1], p.ParameterType) : p.DefaultValue).ToArray ();
				return m.GetType ().Name + "." + name + " -> " + (mi.Invoke (m, args) ?? "done");
			}
		return "no method " + w [0];
	}

	// A typed value; an array as a comma list.
	static object Value (string text, Type t) => t.IsArray
		? text.Split (',').Select (x => Value (x, t.GetElementType ())).ToArray () is object[] a ? (object)ToArray (a, t.GetElementType ()) : null
		: Convert.ChangeType (text, t, CultureInfo.InvariantCulture);
	static Array ToArray (object[] a, Type t) { Array r = Array.CreateInstance (t, a.Length); Array.Copy (a, r, a.Length); return r; }

	// The inspector while the game runs: sets a field of a component of the named object.
	static string SetField (string text)
	{
		string[] w = text.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject g = Engine.Objects.FirstOrDefault (o => o.name == w [0]);
		foreach (MonoBehaviour m in g ? g.GetComponents<MonoBehaviour> () : new MonoBehaviour[0]) {
			FieldInfo f = m.GetType ().GetField (w [1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) { f.SetValue (m, Value (w [2], f.FieldType)); return m.GetType ().Name + "." + w [1] + " = " + w [2]; }
		}
		return "no field " + w [1] + " on " + w [0];
	}

	static void Show (string name)
	{
		GameObject g = Engine.Objects.FirstOrDefault (o => o.name == name);
		if (!g) {
			foreach (GameObject o in Engine.Objects.Where (o => o.name.StartsWith (name))) Console.WriteLine (o.name + " " + Place (o.transform));
			return;
		}
		Console.WriteLine (name + ": " + g.transform.childCount + " children");
		foreach (Transform t in g.transform) Console.WriteLine ("  " + t.name + " " + Place (t));
	}
	static string Place (Transform t) => t.position + " " + t.eulerAngles;
}
