/*
 * Builds the player's windows on the global map. Map invokes MapWindowsOfPlayer by reflection, as
 * a non-public static method whose name starts with MapWindows, after its own windows and the
 * hub's fields are set. The method first adds the clans' castle buildings and a bot on the second
 * lord, then attaches one component per window index through MapWin, which also hands over the
 * hub, Info, game, language and player wherever the component has such a field.
 */
using System.Reflection;
using UnityEngine;

// The map's player windows: 15 inventory, 24 level-up, 29 realm (gwn_king), 31 war/peace,
// 68 go to castle, 40 banners (gwn_flags), 41 standings (gwn_info), 42 mail.
public static partial class Scenes
{
	static gui_button2 MapBut (string name, Transform w, float x, float y) => Widget<gui_button2> (name, w, x, y, 0.15f, 0.06f);
	// n widgets one under another
	static T[] MapRow<T> (string name, Transform w, int n, float x, float y, float width) where T : Component
	{
		T[] r = new T [n];
		// Rows step by a fixed 0.08 and are 0.06 tall, so five rows from y 0.2 land at 0.2, 0.28,
		// 0.36, 0.44 and 0.52; this is how gwn_info's labels and bars line up when both start at
		// the same y.
		for (int i = 0; i < n; i++) r [i] = Widget<T> (name + " " + i, w, x, y + i * 0.08f, width, 0.06f);
		return r;
	}
	// the window's component with its fields, and the hub, Info, Game, language and player where it has such fields
	static T MapWin<T> (MapScene m, Transform w, params (string, object)[] f) where T : Component
	{
		T c = Add<T> (w.gameObject, f);
		// A field counts only if typeof(T) has an instance field of that exact name, public or
		// not. These values are set after Add has applied f, so for a name given in both, this
		// loop writes last.
		foreach (var (k, v) in new (string, object)[] { ("script_windows", m.gw), ("script_info", m.info), ("script_game", m.game), ("language", m.language), ("script_player", m.player) })
			if (typeof (T).GetField (k, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null) Set (c, k, v);
		return c;
	}

	static void MapWindowsOfPlayer (MapScene m)
	{
		// the castles of the clans, and the lord's own will (gwn_gocastle sends him)
		m.info.clan [1].building.Add (new ClassBuilding { point = m.town.transform });
		m.info.clan [2].building.Add (new ClassBuilding { point = Obj ("Castle", null, -30, 0, 30).transform });
		// The bot is added only when lord2 has none, so no second sc_global_bot is stacked on it.
		if (!m.lord2.GetComponent<sc_global_bot> ()) m.lord2.gameObject.AddComponent<sc_global_bot> ();
		// the player's flag and icon show their textures on a material
		foreach (Renderer r in m.lord.GetComponentsInChildren<Renderer> ()) r.sharedMaterial ??= new Material ();

		Transform w = m.window [40];
		MapWin<gwn_flags> (m, w, ("button_back", MapBut ("back", w, 0.8f, 0.85f)), ("button_buy", MapBut ("buy", w, 0.45f, 0.85f)),
			("button_use", MapBut ("use", w, 0.62f, 0.85f)), ("lab_money", Widget<gui_label> ("money", w, 0.1f, 0.85f, 0.2f, 0.06f)),
			("lab_fight_spirit", Widget<gui_label> ("spirit", w, 0.1f, 0.75f, 0.3f, 0.06f)),
			("inv_flags", Widget<gui_inventory_simple> ("flags", w, 0.1f, 0.1f, 0.8f, 0.6f)));

		w = m.window [68];
		MapWin<gwn_gocastle> (m, w, ("button_back", MapBut ("back", w, 0.8f, 0.85f)), ("button_go", MapBut ("go", w, 0.6f, 0.85f)),
			("list", Widget<gui_clan_towns> ("list", w, 0.1f, 0.1f, 0.5f, 0.7f)));

		w = m.window [41];
		MapWin<gwn_info> (m, w, ("button_back", MapBut ("back", w, 0.8f, 0.85f)),
			("label", MapRow<gui_label> ("label", w, 5, 0.1f, 0.2f, 0.3f)), ("bar", MapRow<gui_bar> ("bar", w, 5, 0.45f, 0.2f, 0.4f)));

		w = m.window [15];
		gui_inventory inv = Widget<gui_inventory> ("inventory", w, 0.2f, 0.1f, 0.4f, 0.6f);
		foreach (var (k, v) in new (string, object)[] { ("script_info", m.info), ("language", m.language), ("script_global_windows", m.gw) }) Set (inv, k, v);
		gui_inventory_button[] slot = MapRow<gui_inventory_button> ("slot", w, 7, 0.03f, 0.1f, 0.15f);
		for (int i = 0; i < 7; i++) slot [i].text = "slot " + i;
		// body_screen is read from the hub, which Map's field loop set before this method was
		// invoked.
		MapWin<gwn_inventory> (m, w, ("button_back", MapBut ("back", w, 0.8f, 0.85f)), ("button_take", MapBut ("take", w, 0.28f, 0.85f)),
			("button_out", MapBut ("out", w, 0.45f, 0.85f)), ("button_out1", MapBut ("out1", w, 0.62f, 0.85f)), ("button_inventory", slot),
			("inventory", inv), ("label", MapRow<gui_label> ("label", w, 4, 0.65f, 0.1f, 0.3f)),
			("info", Widget<gui_label> ("info", w, 0.1f, 0.75f, 0.8f, 0.06f)), ("body_screen", m.gw.body_screen));

		w = m.window [29];
		string[] kb = { "back", "army", "war", "peace", "throne", "king", "warlord", "diplomacy" };
		var f = new (string, object) [8];
		// Each field name is button_ plus the caption, from button_back to button_diplomacy,
		// spaced 0.09 apart from y 0.1 down to 0.73.
		for (int i = 0; i < 8; i++) f [i] = ("button_" + kb [i], MapBut (kb [i], w, 0.4f, 0.1f + i * 0.09f));
		MapWin<gwn_king> (m, w, f);

		w = m.window [31];
		gui_list list = Widget<gui_list> ("list", w, 0.1f, 0.1f, 0.5f, 0.7f);
		Set (list, "script_global_windows", m.gw);
		MapWin<gwn_war_peace> (m, w, ("button_back", MapBut ("back", w, 0.8f, 0.85f)), ("button_ok", MapBut ("ok", w, 0.6f, 0.85f)), ("list", list));

		// level-up: each plus button lies under its stat's name (armour, row 3, has none)
		w = m.window [24];
		w.gameObject.AddComponent<AudioSource> ();
		// P captures lw rather than w, because w is reassigned to window 42 further down; the copy
		// keeps P tied to window 24.
		Transform lw = w;
		// The plus button for stat row r lands at y 0.3 + r * 0.08, the same y as label and bar
		// row r from MapRow; for example, P (4) sits at 0.62.
		gui_button2 P (int r) => Widget<gui_button2> ("plus " + r, lw, 0.1f, 0.3f + r * 0.08f, 0.3f, 0.06f);
		MapWin<gwn_level> (m, w, ("button_ok", MapBut ("ok", w, 0.8f, 0.85f)), ("label_level", Widget<gui_text> ("level", w, 0.1f, 0.1f, 0.3f, 0.06f)),
			("label_score", Widget<gui_text> ("score", w, 0.1f, 0.18f, 0.3f, 0.06f)), ("bar_level", Widget<gui_bar> ("experience", w, 0.45f, 0.1f, 0.4f, 0.06f)),
			("button_plus", new [] { P (0), P (1), P (2), P (4) }), ("label_plus", MapRow<gui_text> ("stat", w, 5, 0.1f, 0.3f, 0.3f)),
			("bar_plus", MapRow<gui_bar> ("bar", w, 5, 0.45f, 0.3f, 0.4f)));

		w = m.window [42];
		gui_label text = Widget<gui_label> ("text", w, 0.1f, 0.4f, 0.8f, 0.1f);
		Set (text, "shadow", true);
		MapWin<gwn_mail> (m, w, ("button_back", MapBut ("back", w, 0.8f, 0.85f)), ("label", text));
		Set (m.gw, "mail", new ClassMail { clan = 1, unit = m.lord2 });
	}
}
