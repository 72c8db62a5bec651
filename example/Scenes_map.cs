using UnityEngine;
using UnityEngine.UI;

// The global map's scene: the base (Info, Game, language, the window hub and its menu bar, the lords,
// a town) and the windows of the menu bar, the lord dialog and the helps. Windows by the scene file that adds them:
// this file: 0 gwn_player_menu, 72 gwn_army, 63 gwn_profit, 36 gwn_advisor (the menu bar's targets),
//   3 gwn_dialog (the lord dialog), 5 gwn_fight_set (its Fight starts the battle), 11 gwn_units (DialogFunction 3, 5),
//   9 and 12 gwn_help, global_windows.help_simple gwn_help_simple.
// Scenes_map_player_windows (MapWindowsOfPlayer) and Scenes_map_town_windows (MapWindowsOfTowns): the other windows, listed at their tops.
public class MapScene { public global_windows gw; public sc_info info; public sc_global_game game; public sc_global_player player; public sc_language language; public sc_global_unit lord, lord2; public sc_global_build town; public Transform[] window; public Transform ui; }

public static partial class Scenes
{
	public static MapScene map;
	static void RegisterMap () { scenes ["map"] = Map; levels [0] = "map"; }

	// A unit of the map (army or town) on its ClassGlobalMapUnit, with its flag and icon renderers.
	static sc_global_unit MapUnit (string name, ClassGlobalMapUnit u, float x, float z)
	{
		GameObject g = Obj (name, null, x, 0, z);
		Box (g, new Vector3 (2, 2, 2), true);
		sc_global_unit s = Add<sc_global_unit> (g, ("global_unit", u), ("flag", Obj ("flag", g.transform).AddComponent<MeshRenderer> ()));
		Add<sc_global_move> (g, ("icon", Obj ("icon", g.transform).AddComponent<MeshRenderer> ()), ("icons", new Texture2D[] { new Texture2D (1, 1), new Texture2D (1, 1), new Texture2D (1, 1) }));
		return s;
	}

	// A help window: the message label, Back and (a confirmation) OK.
	static void MapHelp (Transform w, bool ok)
	{
		Widget<gui_box> ("box", w, 0.3f, 0.3f, 0.4f, 0.4f);
		Add<gwn_help> (w.gameObject, ("label", Widget<gui_label> ("label", w, 0.32f, 0.35f, 0.36f, 0.15f)),
			("button_back", Widget<gui_button2> ("back", w, 0.5f, 0.6f, 0.15f, 0.06f)),
			("button_ok", ok ? Widget<gui_button2> ("ok", w, 0.33f, 0.6f, 0.15f, 0.06f) : null),
			("script_windows", map.gw), ("script_info", map.info), ("language", map.language));
	}

	static void Map ()
	{
		MapScene m = map = new MapScene ();
		m.language = Add<sc_language> (Obj ("Language"), ("language", 1));
		m.info = Add<sc_info> (Obj ("Info"), ("image_difficulty", new [] { new Sprite { name = "easy" }, new Sprite { name = "normal" }, new Sprite { name = "hard" }, new Sprite { name = "very hard" } }));
		// Info's Awake (tables and the saved game) runs first, so the map's units share its armies.
		Engine.EndLoad ();
		Engine.BeginLoad ();
		GameObject cam = Obj ("Camera", null, 0, 30, -20);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		m.lord = MapUnit ("Player", m.info.global_unit [0], 0, 0);
		m.lord2 = MapUnit ("Lord", m.info.global_unit [1], 10, 0);
		sc_global_unit town = MapUnit ("Town", m.info.global_unit [4], 30, 30);
		m.town = Add<sc_global_build> (town.gameObject, ("arena", 1),
			("recruit", new ClassGlobalMapUnit { clan = 1, unit = { new ClassGlobalTypeUnit { clan = 1, type = 1, count = 10 } } }),
			("mercenary", new ClassGlobalMapUnit { clan = 1, unit = { new ClassGlobalTypeUnit { clan = 1, type = 2, count = 5 } } }));
		m.player = Add<sc_global_player> (Obj ("GlobalPlayer"), ("player", m.lord.transform), ("target", Obj ("target").transform));

		m.ui = Obj ("UI").transform;
		GameObject game = Obj ("Game");
		m.gw = game.AddComponent<global_windows> ();
		m.game = Add<sc_global_game> (game, ("script_info", m.info), ("script_unit", m.lord), ("script_windows", m.gw), ("language", m.language));
		m.window = Windows (m.ui, 73);
		ClassGWSit[] sit = new ClassGWSit [73];
		for (int i = 0; i < 73; i++) {
			// The map stops under a window; the map (1), the army lists (2, 11) and inventory (15) keep time 1 without camera.
			bool list = i == 1 || i == 2 || i == 11 || i == 15;
			sit [i] = new ClassGWSit { time = list ? 1 : 0, _camera = !list };
		}
		Transform bar = Obj ("menu bar", m.ui).transform;
		gui_button_empty[] button = new gui_button_empty [8];
		for (int i = 0; i < 8; i++) button [i] = Widget<gui_button_empty> ("button " + i, bar, i * 0.1f, 0, 0.1f, 0.05f);
		gui_button_empty king = Widget<gui_button_empty> ("king", bar, 0.8f, 0, 0.1f, 0.05f);
		king.text = "King";
		gui_button_empty task = Widget<gui_button_empty> ("task", bar, 0.9f, 0, 0.1f, 0.05f);
		task.text = "Task";
		king.gameObject.AddComponent<Image> ();
		GameObject help_simple = Obj ("help simple", m.ui);
		Add<gwn_help_simple> (help_simple, ("button_back", Widget<gui_button2> ("back", help_simple.transform, 0.45f, 0.9f, 0.1f, 0.05f)),
			("info", Widget<gui_label> ("info", help_simple.transform, 0.3f, 0.8f, 0.4f, 0.1f)), ("script_windows", m.gw), ("language", m.language));
		help_simple.SetActive (false);
		GameObject body = Obj ("body screen");
		body.SetActive (false);
		foreach (var f in new (string, object)[] { ("window", m.window), ("window_sit", sit), ("button", button), ("button_king", king), ("button_task", task),
			("button_king_ui", king.gameObject.AddComponent<Button> ()), ("img_difficulty", Obj ("difficulty", bar).AddComponent<Image> ()),
			("icons_but_king", new [] { new Sprite { name = "lord" }, new Sprite { name = "king" } }),
			("input", Obj ("input").transform), ("camera_transform", cam.transform), ("help_simple", help_simple.transform),
			("task_checkbox", Obj ("task checkbox", bar).transform), ("language", m.language), ("script_info", m.info),
			("script_game", m.game), ("script_player", m.player), ("body_screen", body.AddComponent<sc_body_screen> ()) })
			Set (m.gw, f.Item1, f.Item2);

		// the menu bar's targets (a title each), the helps, the lord dialog
		foreach (int i in new [] { 0, 72, 63, 36, 5, 11 }) Widget<gui_box> ("title", m.window [i], 0.3f, 0.1f, 0.4f, 0.05f).text = "window " + i;
		m.window [0].gameObject.AddComponent<gwn_player_menu> ();
		m.window [72].gameObject.AddComponent<gwn_army> ();
		m.window [63].gameObject.AddComponent<gwn_profit> ();
		m.window [36].gameObject.AddComponent<gwn_advisor> ();
		MapWin<gwn_fight_set> (m, m.window [5], ("button_fight", MapBut ("fight", m.window [5], 0.4f, 0.5f)));
		m.window [11].gameObject.AddComponent<gwn_units> ();
		MapHelp (m.window [12], false);
		MapHelp (m.window [9], true);
		MapDialog (m.window [3]);

		foreach (System.Reflection.MethodInfo mi in typeof (Scenes).GetMethods (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static))
			if (mi.Name.StartsWith ("MapWindows")) mi.Invoke (null, new object[] { m });
	}

	// The lord dialog: lord_dialog texts; a button's function is global_windows.DialogFunction's number.
	static void MapDialog (Transform w)
	{
		GameObject prefabs = Obj ("Prefabs");
		prefabs.SetActive (false);
		ClassDialogButton B (int name, int function, int dialog = 0) => new ClassDialogButton { name = name, function = function, dialog = dialog };
		Widget<gui_box> ("box", w, 0.25f, 0.15f, 0.5f, 0.7f);
		Add<gwn_dialog> (w.gameObject, ("button_back", Widget<gui_button2> ("back", w, 0.55f, 0.78f, 0.15f, 0.05f)),
			("button_ob", Widget<gui_button2> ("button", prefabs.transform, 0, 0, 0, 0).transform),
			("gui_text", Widget<gui_box> ("text", w, 0.27f, 0.17f, 0.46f, 0.1f)), ("lab_money", Widget<gui_label> ("money", w, 0.6f, 0.3f, 0.1f, 0.05f)),
			("button_step", 0.055f), ("button_pos", new Vector2 (0.3f, 0.3f)), ("button_scale", new Vector2 (0.3f, 0.05f)),
			("script_windows", map.gw), ("language", map.language),
			("dialog", new [] {
				new ClassDialog { text = 1, button = new [] { B (2, 1), B (3, 2), B (4, 6), B (5, 3), B (6, 4), B (7, 5), B (8, 7), B (9, 8) } } }));
	}
}
