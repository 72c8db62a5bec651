// Stand-in for Unity's immediate-mode GUI: it records what each frame draws (text and rect) for the host
// to print, and a button answers true in the frame in which the host clicks inside it. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyleState { public Color textColor = Color.white; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState ();
		public float fixedWidth, fixedHeight;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle horizontalScrollbar = new GUIStyle (), horizontalScrollbarThumb = new GUIStyle (), verticalScrollbar = new GUIStyle (), verticalScrollbarThumb = new GUIStyle ();
	}

	public enum EventType { MouseUp, Repaint }
	public class Event
	{
		public Vector2 mousePosition;
		public EventType type = EventType.Repaint;
		public static Event current { get; } = new Event ();
	}


	public static class GUI
	{
		// One thing drawn in a frame: its kind (label, button, box, texture), its rect on the screen and its text.
		public class Drawn { public string kind, text; public Rect rect; }
		public static List<Drawn> drawn = new List<Drawn> (), last_frame = new List<Drawn> ();
		static Vector2? click;
		static bool hold;
		static readonly Stack<(Vector2 offset, Rect clip)> views = new Stack<(Vector2, Rect)> ();

		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin ();
		public static int depth;
		public static bool enabled = true;

		// The host's part: a click (or a held press, for repeat buttons) at this screen point in the next frame.
		public static void Click (Vector2 p, bool held = false) { click = p; hold = held; Event.current.mousePosition = p; }
		internal static void Reset () { drawn.Clear (); last_frame.Clear (); click = null; skin = new GUISkin (); color = Color.white; }
		internal static void BeginFrame () { drawn = new List<Drawn> (); views.Clear (); color = Color.white; enabled = true; Event.current.type = click.HasValue ? EventType.MouseUp : EventType.Repaint; }
		internal static void EndFrame () { last_frame = drawn; click = null; hold = false; Event.current.type = EventType.Repaint; }

		static Rect Screen (Rect r)
		{
			Vector2 o = views.Count > 0 ? views.Peek ().offset : Vector2.zero;
			return new Rect (r.x + o.x, r.y + o.y, r.width, r.height);
		}
		static bool Visible (Rect s) => views.Count == 0 || Overlaps (views.Peek ().clip, s);
		static bool Overlaps (Rect a, Rect b) => a.x < b.xMax && b.x < a.xMax && a.y < b.yMax && b.y < a.yMax;
		static void Record (string kind, Rect r, string text)
		{
			Rect s = Screen (r);
			if (Visible (s)) drawn.Add (new Drawn { kind = kind, rect = s, text = text ?? "" });
		}
		static bool Hit (Rect r, bool repeat)
		{
			Rect s = Screen (r);
			if (!click.HasValue || !enabled || (repeat != hold) || !s.Contains (click.Value)) return false;
			if (views.Count > 0 && !views.Peek ().clip.Contains (click.Value)) return false;
			click = null;
			return true;
		}

		public static void Label (Rect r, string text, GUIStyle style) => Record ("label", r, text);
		public static void Box (Rect r, string text) => Record ("box", r, text);
		public static void Box (Rect r, Texture t) => Record ("box", r, "");
		public static void DrawTexture (Rect r, Texture t) => Record ("texture", r, "");
		public static bool Button (Rect r, string text) { Record ("button", r, text); return Hit (r, false); }
		public static bool RepeatButton (Rect r, string text) { Record ("button", r, text); return Hit (r, false) || Hit (r, true); }

		public static Vector2 BeginScrollView (Rect position, Vector2 scroll, Rect view) => BeginScrollView (position, scroll, view, false, false);
		public static Vector2 BeginScrollView (Rect position, Vector2 scroll, Rect view, bool alwaysH, bool alwaysV)
		{
			Rect s = Screen (position);
			scroll.x = Mathf.Clamp (scroll.x, 0, Math.Max (0, view.width - position.width));
			scroll.y = Mathf.Clamp (scroll.y, 0, Math.Max (0, view.height - position.height));
			views.Push ((new Vector2 (s.x - scroll.x + view.x, s.y - scroll.y + view.y), s));
			return scroll;
		}
		public static void EndScrollView () { if (views.Count > 0) views.Pop (); }
	}
}
