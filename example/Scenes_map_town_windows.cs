/*
 * Builds the map scene's windows. MapTownWin attaches a window's script through MapWin with the
 * given field pairs. It then lays one button for each space-separated name into columns and passes
 * each button to Set under its own name. MapList gives an army list its shared slot sizes, style,
 * info and language. MapWindowsOfTowns makes each window's widgets first and hands them in as
 * fields, so every widget must exist before the MapTownWin call that takes it.
 */
using System;
using UnityEngine;

// The map's town windows and menus: 8 gwn_menu_town and 10 gwn_menu_st (the town menus), 2 gwn_units_town
// (the town's pool), 50 gwn_menu, 1 gwn_map (the menu bar's Map), 53 gwn_many_units, 54 gwn_menu_difficulty, 56 the army lists;
// the town menus' other targets 16, 33, 44, 46, 52, 55, 58 show a title.
public static partial class Scenes
{
	// the window's component (MapWin) with its buttons in columns of 7
	static T MapTownWin<T> (MapScene m, int n, string buttons, params (string, object)[] fields) where T : Component
	{
		T c = MapWin<T> (m, m.window [n], fields);
		string[] b = buttons.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Buttons run down a column of 7 and then start a new column to the right. For i = 8, i /
		// 7 = 1 and i % 7 = 1, so the button sits at x 0.8, y 0.23. The town menus, with 11 names,
		// thus hold 7 buttons in the first column and 4 in the second.
		for (int i = 0; i < b.Length; i++) Set (c, b [i], Widget<gui_button2> (b [i], m.window [n], 0.6f + i / 7 * 0.2f, 0.15f + i % 7 * 0.08f, 0.18f, 0.06f));
		return c;
	}
	static gui_label MapLabel (Transform w, string name, float x, float y, float width = 0.25f) => Widget<gui_label> (name, w, x, y, width, 0.06f);
	// an army list's inspector values
	static void MapList (MapScene m, Component c)
	{
		foreach (var f in new (string, object)[] { ("slot_size", new Vector2 (0.3f, 0.05f)), ("scroll_size", new Vector2 (0.02f, 0)),
			("gui_style_text", new GUIStyle ()), ("script_info", m.info), ("language", m.language) }) Set (c, f.Item1, f.Item2);
	}

	static void MapWindowsOfTowns (MapScene m)
	{
		// the robbers' army
		MapUnit ("Bandits", m.info.global_unit [3], 40, 10);

		// The trailing space keeps button_town apart from the names appended to it below.
		string menu = "button_back button_recruit button_mercenary button_market button_ships button_bis button_wait button_town ";
		foreach (int n in new [] { 8, 10 }) {
			gui_label arena = MapLabel (m.window [n], "arena", 0.3f, 0.15f);
			arena.text = "Arena";
			arena.gameObject.SetActive (false);
			if (n == 8) MapTownWin<gwn_menu_town> (m, n, menu + "button_oath button_fight button_solders", ("lab_arena", arena));
			else MapTownWin<gwn_menu_st> (m, n, menu + "button_control button_solders button_solders1", ("lab_arena", arena));
		}
		foreach (int n in new [] { 16, 33, 44, 46, 52, 55, 58 }) Widget<gui_box> ("title", m.window [n], 0.3f, 0.1f, 0.4f, 0.05f).text = "window " + n;

		gui_units2 pool = Widget<gui_units2> ("list", m.window [2], 0.1f, 0.15f, 0.3f, 0.6f);
		MapList (m, pool);
		Set (pool, "level_up", new Texture2D (1, 1));
		Set (pool, "script_global_windows", m.gw);
		MapTownWin<gwn_units_town> (m, 2, "button_back button_buy", ("list", pool),
			("lab_price", MapLabel (m.window [2], "price", 0.45f, 0.15f)), ("lab_money", MapLabel (m.window [2], "money", 0.45f, 0.23f)));

		gui_button2[] b = new gui_button2 [4];
		for (int i = 0; i < 4; i++) b [i] = Widget<gui_button2> ("button " + i, m.window [50], 0.4f, 0.3f + i * 0.08f, 0.2f, 0.06f);
		// The empty button string gives no column buttons. This menu's four stacked buttons, at y
		// 0.3 to 0.54, go in as one array field.
		MapTownWin<gwn_menu> (m, 50, "", ("button", b));

		// the map: its own camera looking down, the clans' names, the player's icon and the destination marker;
		// a tap hits the ground
		Transform w = m.window [1];
		// Rays from a tap on the map are limited to the global_unit and ground layers, which is
		// why the ground box below is moved to its layer.
		m.game.lm_global_unit = LayerMask.GetMask ("global_unit", "ground");
		Box (Obj ("Ground", null, 0, -1, 0), new Vector3 (1000, 2, 1000)).gameObject.layer = LayerMask.NameToLayer ("ground");
		GameObject cam = Obj ("Map camera", w, 0, 100, 0);
		// Pitching 90 degrees points the camera, 100 units up, straight down. With orthographic
		// size 50 it sees 100 units from its top edge to its bottom edge.
		cam.transform.rotation = Quaternion.Euler (90, 0, 0);
		Camera c = cam.AddComponent<Camera> ();
		c.orthographic = true;
		c.orthographicSize = 50;
		gwn_map map = MapTownWin<gwn_map> (m, 1, "button_ok button_zoom_plus button_zoom_minus", ("_camera", c), ("icon_target", Obj ("marker", w).transform),
			("lab_clan_name", new [] { MapLabel (w, "clan 0", 0.02f, 0.1f), MapLabel (w, "clan 1", 0.02f, 0.17f), MapLabel (w, "clan 2", 0.02f, 0.24f) }),
			("button_target", Widget<gui_button_active> ("target", w, 0.6f, 0.39f, 0.18f, 0.06f)),
			("script_icon_player", Obj ("player icon", w).AddComponent<sc_icon_player> ()), ("size_x_max", new Vector2 (100, -100)), ("size_y_max", new Vector2 (100, -100)));
		// These buttons are read back from the map component, so their texts can only be set after
		// MapTownWin has stored them.
		foreach (var (f, t) in new [] { ("button_ok", "OK"), ("button_zoom_plus", "+"), ("button_zoom_minus", "-"), ("button_target", "Target") }) Get<gui_button> (map, f).text = t;

		gui_list list = Widget<gui_list> ("list", m.window [53], 0.2f, 0.15f, 0.35f, 0.6f);
		Set (list, "script_global_windows", m.gw);
		MapTownWin<gwn_many_units> (m, 53, "button_back button_go", ("list", list));

		// kills and deaths in two columns, the difficulty with its icon above
		w = m.window [54];
		for (int i = 0; i < 4; i++) m.info.icon_difficulty [i] = new Texture2D (1, 1) { name = "difficulty " + i };
		// Two difficulty entries plus seven kill labels and seven death labels make 16 field
		// pairs.
		var d = new (string, object) [16];
		d [0] = ("box_difficulty", MapLabel (w, "difficulty", 0.05f, 0.08f, 0.4f));
		d [1] = ("lab_difficulty", Widget<gui_label> ("icon", w, 0.46f, 0.06f, 0.05f, 0.09f));
		string[] weapon = { "", "_bow", "_sword", "_axe", "_spear", "_mace", "_crossbow" };
		for (int i = 0; i < 14; i++) {
			// The first seven labels are kills and the rest deaths, each with a weapon suffix. For
			// example, i = 9 gives lab_deaths_sword at x 0.32, y 0.36.
			string f = (i < 7 ? "lab_kills" : "lab_deaths") + weapon [i % 7];
			d [i + 2] = (f, MapLabel (w, f, 0.05f + i / 7 * 0.27f, 0.2f + i % 7 * 0.08f));
		}
		MapTownWin<gwn_menu_difficulty> (m, 54, "button_back", d);

		// the army lists: gui_units_info (sc_global_unit, reports a click) and gui_units_info2 (ClassGlobalMapUnit)
		gui_units_info armies = Widget<gui_units_info> ("armies", m.window [56], 0.05f, 0.1f, 0.3f, 0.8f);
		gui_units_info2 armies2 = Widget<gui_units_info2> ("armies 2", m.window [56], 0.5f, 0.1f, 0.3f, 0.8f);
		MapList (m, armies);
		MapList (m, armies2);
		Set (armies, "script_global_windows", m.gw);
		armies.global_unit.AddRange (new [] { m.lord, m.lord2 });
		// The second list shows global unit 3, the same one given to the bandits above.
		armies2.global_unit.AddRange (new [] { m.info.global_unit [2], m.info.global_unit [3] });
	}
}
