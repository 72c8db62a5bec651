/*
 * Builds the home, forest and hunt scenes and registers each of them by name in the scenes table.
 * Each builder starts from English, which is the shared scene from Local with its language value
 * set to 1, so all three get the same camera, input, player, game and window hub before adding
 * their own objects. Objects are created first and then handed to game components as name and
 * value pairs, and widgets are placed as fractions of the window they sit on.
 */
using UnityEngine;
using UnityEngine.UI;

// The home, forest and hunting scenes on the shared local part (Scenes_local.cs). Windows that no class
// of the game fills (home's 10, 12, 16) stay blank; the rest open by `call ActivateWindow true N 0 false true false`:
// 11 health, 13 map, 17 button layout.
public static partial class Scenes
{
	static void RegisterHomeForest ()
	{
		scenes ["home"] = Home;
		scenes ["forest"] = Forest;
		scenes ["hunt"] = Hunt;
	}

	/// <summary>
	/// Lays n widgets named "name 0" up to "name n-1" one under another, starting at y and stepping
	/// by dy; each is dy * 0.8 tall, which leaves a fifth of the step as a gap. For example, 3
	/// buttons from y 0.25 with dy 0.12 land at 0.25, 0.37 and 0.49, each 0.096 tall.
	/// </summary>
	static T[] Row<T> (string name, Transform parent, int n, float x, float y, float w, float dy) where T : Component
	{
		T[] r = new T [n];
		for (int i = 0; i < n; i++) r [i] = Widget<T> (name + " " + i, parent, x, y + i * dy, w, dy * 0.8f);
		return r;
	}
	static LocalScene English ()
	{
		LocalScene s = Local ();
		s.language.language = 1;
		return s;
	}
	// a zone in which the player gets a button
	static sc_hitarea Zone (string name, float x, float z)
	{
		// The box is 3 wide on x and z, so zones whose centres lie less than 3 apart overlap;
		// Home's bed zone at x 0 and work zone at x 2 share the band from 0.5 to 1.5, where
		// spawn_player 0 at x 1 stands.
		GameObject g = Obj (name, null, x, 1, z);
		Box (g, new Vector3 (3, 2, 3), true);
		return g.AddComponent<sc_hitarea> ();
	}

	static void Home ()
	{
		LocalScene s = English ();
		// the player starts where the bed's and the worker's zones meet (nothing here walks him)
		Transform[] sp = { Obj ("spawn_player 0", null, 1).transform, Obj ("spawn_player 1", null, 1, 0, 1).transform };
		Add<sc_door_trigger> (Obj ("door", null, -5, 1, 0), ("point", sp [0])).gameObject.AddComponent<BoxCollider> ().isTrigger = true;
		Add<sc_home> (Obj ("Home"), ("buttons", new gui_button [0]), ("spawn_man", new [] { Obj ("spawn_man 0", null, 8, 0, 4).transform, Obj ("spawn_man 1", null, 8, 0, -4).transform }), ("spawn_player", sp),
			("spawn_work", Obj ("spawn_work", null, 3).transform), ("script_game", s.game), ("language", s.language), ("script_windows", s.win),
			("hit_area", new [] { Zone ("zone bed", 0, 0), Zone ("zone work", 2, 0) }),
			("button", new [] { LocButton ("", s.ui, 0.3f, 0.85f), LocButton ("", s.ui, 0.55f, 0.85f) }));
		Transform w = s.window [9];
		Add<win_home> (w.gameObject, ("button_back", LocButton ("Back", w, 0.42f, 0.8f)), ("label", Widget<gui_text> ("label", w, 0.4f, 0.1f, 0.2f, 0.05f)),
			("button", Row<gui_button2> ("button", w, 3, 0.4f, 0.25f, 0.2f, 0.12f)), ("script_windows", s.win), ("language", s.language));
		w = s.window [25];
		// The four labels are handed over by position: row 0 is label1, row 1 label2, row 2 money
		// and row 3 info, at y 0.3, 0.38, 0.46 and 0.54, so reordering either this call or the
		// pairs below changes what each row shows.
		gui_label[] l = Row<gui_label> ("label", w, 4, 0.3f, 0.3f, 0.4f, 0.08f);
		Add<win_backpack> (w.gameObject, ("button_back", LocButton ("Back", w, 0.3f, 0.8f)), ("button_ok", LocButton ("OK", w, 0.55f, 0.8f)),
			("label", Widget<gui_text> ("title", w, 0.4f, 0.1f, 0.2f, 0.05f)), ("label1", l [0]), ("label2", l [1]), ("money", l [2]), ("info", l [3]),
			("price", 500), ("script_windows", s.win), ("script_player", s.player), ("language", s.language));
		Health (s);
		Add<AdmobAdActivate> (Obj ("Ad", s.ui), ("level", 1), ("show_index", 0));
	}

	static void Forest ()
	{
		LocalScene s = English ();
		Transform prefabs = Obj ("Prefabs").transform;
		// Deactivating the root makes the deer under it inactive in the hierarchy, so it does not
		// run as a live animal; it reaches sc_forest2 only through animals_ob.
		prefabs.gameObject.SetActive (false);
		GameObject deer = Obj ("deer", prefabs);
		// The box is 1.5 tall and its centre is raised by half of that, 0.75, so it spans from the
		// deer's origin up to 1.5 instead of reaching halfway below it.
		Box (deer, new Vector3 (1, 1.5f, 2)).center = new Vector3 (0, 0.75f, 0);
		deer.AddComponent<sc_animal> ();
		GameObject tree = Obj ("oak", null, 20, 5, 10);
		tree.tag = "tree";
		Box (tree, new Vector3 (4, 10, 4));
		GameObject pond = Obj ("pond", null, -20, 0, 10);
		pond.tag = "trigger";
		Box (pond, new Vector3 (8, 2, 8), true);
		GameObject pop = Obj ("add to inventory", s.ui);
		pop.SetActive (false);
		pop.AddComponent<AudioSource> ();
		gui_inventory inv = Widget<gui_inventory> ("items", pop.transform, 0.2f, 0.05f, 0.6f, 0.1f);
		Set (inv, "script_info", s.info); Set (inv, "language", s.language); Set (inv, "script_windows", s.win);
		Transform sp = Obj ("spawn_player", null, 0, 0, 5).transform;
		Add<sc_forest2> (Obj ("Forest"), ("spawn_player", sp), ("camera_transform", s.cam), ("spawn_point", new Transform [0]),
			("animals_ob", new [] { deer.transform }), ("script_game", s.game), ("script_windows", s.win), ("script_info", s.info),
			("language", s.language), ("script_player", s.player), ("create_distance", 100),
			("script_addinv", Add<win_addtoinventory> (pop, ("inventory", inv), ("script_info", s.info), ("script_language", s.language),
				("script_windows", s.win), ("script_player", s.player), ("script_game", s.game))));
		// the map of the land: window 13, centred on the player's mark
		Transform w = s.window [13];
		Camera map = Obj ("map camera", w, 0, 300, 0).AddComponent<Camera> ();
		map.orthographic = true;
		// An orthographic size is half the visible height, so 100 shows 200 world units from top
		// to bottom, seen from 300 units up.
		map.orthographicSize = 100;
		Add<win_global_map> (w.gameObject, ("button_ok", LocButton ("OK", w, 0.42f, 0.85f)), ("button_zoom_plus", LocButton ("+", w, 0.85f, 0.3f, 0.05f)),
			("button_zoom_minus", LocButton ("-", w, 0.85f, 0.4f, 0.05f)), ("label_icon", Row<gui_label> ("icon", w, 4, 0.05f, 0.2f, 0.15f, 0.1f)), ("Camera", map),
			("script_windows", s.win), ("language", s.language), ("script_player", Add<sc_global_player> (Obj ("map player"), ("player", sp))));
	}

	static void Hunt ()
	{
		LocalScene s = English ();
		Transform sp = Obj ("spawn_player", null, 0, 0, 5).transform;
		// A 90 degree turn about y points the spawn's forward axis along world +x instead of +z.
		sp.eulerAngles = new Vector3 (0, 90, 0);
		Add<sc_forest> (Obj ("Forest"), ("spawn_player", sp), ("spawn_point", new Transform [0]), ("script_game", s.game), ("script_windows", s.win),
			("script_info", s.info), ("language", s.language), ("script_player", s.player), ("script_score", Obj ("Score").AddComponent<sc_object_score> ()));
		Health (s);
		// the touch buttons of InputManager
		Transform t = Obj ("Touch", s.ui).transform;
		// Each name is the widget's name, its caption and, with "Button" appended, the
		// InputManager field it fills, such as fireButton, so this list must match those field
		// names.
		string[] names = { "pause", "resume", "exit", "fire", "up", "down", "left", "right" };
		InputManager im = Obj ("InputManager").AddComponent<InputManager> ();
		im.pause_menu = Obj ("pause menu", s.ui).transform;
		for (int i = 0; i < names.Length; i++) {
			Button0 b = Widget<Button0> (names [i], t, 0.02f + i * 0.06f, 0.02f, 0.055f, 0.05f);
			b.text = names [i];
			Set (im, names [i] + "Button", b);
		}
		// window 17: the layout of the touch controls; the fire button and joystick are placed
		foreach (Transform b in s.input.opt_button) b.gameObject.AddComponent<gui_move_button> ().enabled = false;
		Transform w = s.window [17];
		Add<win_button_opt> (w.gameObject, ("script_windows", s.win), ("but_back", LocButton ("Back", w, 0.3f, 0.85f)), ("but_save", LocButton ("", w, 0.5f, 0.85f)),
			("but_default", LocButton ("", w, 0.7f, 0.85f)), ("tumbler_fire", Widget<gui_tumbler> ("fire", w, 0.3f, 0.5f, 0.15f, 0.07f)),
			("tumbler_joystick", Widget<gui_tumbler> ("joystick", w, 0.55f, 0.5f, 0.15f, 0.07f)), ("info", Widget<gui_box> ("info", w, 0.2f, 0.1f, 0.6f, 0.1f)),
			("deactivate_elements", new [] { t }), ("deactivate_buttons", new [] { Obj ("menu button", s.ui).AddComponent<Button> () }));
	}

	// window 11: health, satiety, stamina
	static void Health (LocalScene s)
	{
		// Labels at x 0.2 and bars at x 0.45 use the same y and dy, so label i and bar i share a
		// row at y 0.3, 0.4 or 0.5.
		Transform w = s.window [11];
		Add<win_health> (w.gameObject, ("button_back", LocButton ("Back", w, 0.42f, 0.8f)), ("label", Row<gui_text> ("label", w, 3, 0.2f, 0.3f, 0.2f, 0.1f)),
			("bar", Row<gui_bar> ("bar", w, 3, 0.45f, 0.3f, 0.3f, 0.1f)), ("script_windows", s.win), ("script_player", s.player), ("language", s.language));
	}
}
