/*
 * Builds the shared base that every local scene starts from, along with the town and tavern
 * interior scenes. Local creates Info and Language first, calls Engine.EndLoad and then BeginLoad,
 * and only after that adds the camera, ground, input controls, player, game, 30 windows and the
 * windows hub, returning them in a LocalScene so that builders can reach each piece by field.
 * Small helpers place widgets as screen fractions and pass the same hub, language and player to
 * each window component. Town and Interior then fill numbered windows and tie doors to them by
 * window index.
 */
using System.Collections.Generic;
using UnityEngine;

// The local scenes' shared part (hub `windows`, Game, Info, input controls) and the town and interior scenes.
public class LocalScene { public windows win; public sc_game game; public sc_player player; public sc_info info; public sc_language language; public sc_input input; public Transform[] window; public Transform ui; public Transform cam; }

public static partial class Scenes
{
	/// <summary>
	/// Besides their names, the two scenes get level numbers 10 and 11; the tavern door in Town
	/// passes level 11 and the interior's exit door passes level 10, which match these entries.
	/// </summary>
	static void RegisterLocal ()
	{
		scenes ["town"] = Town;
		scenes ["interior"] = Interior;
		levels [10] = "town";
		levels [11] = "interior";
	}

	// Info and the text tables come awake from the scenes before (their data is read at once), so that
	// the scene can make its units while it is built.
	public static LocalScene Local ()
	{
		LocalScene s = new LocalScene ();
		s.info = Obj ("Info").AddComponent<sc_info> ();
		s.language = Obj ("Language").AddComponent<sc_language> ();
		Engine.EndLoad ();
		Engine.BeginLoad ();
		GameObject cam = Obj ("Camera", null, 0, 2, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		s.cam = cam.transform;
		// A 1000 by 2 by 1000 box centred at y -1 has its top face at y 0, the height at which the
		// spawn and path points are placed.
		Box (Obj ("Ground", null, 0, -1, 0), new Vector3 (1000, 2, 1000));
		s.ui = Obj ("UI").transform;
		// the input controls: the man's, spectator's and horse's sets, the defence buttons, fire, joystick, bar
		Transform inp = Obj ("Input", s.ui).transform, line = Obj ("bar_line", inp).transform;
		s.input = Add<sc_input> (inp.gameObject, ("input_man", Obj ("input_man", inp).transform), ("input_cpectator", Obj ("input_cpectator", inp).transform),
			("input_horse", Obj ("input_horse", inp).transform), ("input_buttons2", Obj ("input_buttons2", inp).transform),
			("ui_but_defence1", Obj ("but_defence1", inp).transform), ("ui_but_defence2", Obj ("but_defence2", inp).transform),
			("ui_but_dismount", Obj ("but_dismount", inp).transform), ("but_fire", Obj ("but_fire", inp, 0.85f, 0.7f).AddComponent<gui_fire_button> ()),
			("joystick", Obj ("joystick", inp, 0.1f, 0.7f).AddComponent<gui_joystick> ()), ("bar", Obj ("bar", line).transform),
			("bar_tarhsform", line), ("text_bar", Widget<gui_text> ("text_bar", line, 0.4f, 0.9f, 0.2f, 0.05f)));
		// opt_button is filled only once sc_input exists, from its own but_fire and joystick; Hunt
		// later adds a disabled gui_move_button to each of these two.
		s.input.opt_button = new [] { s.input.but_fire.transform, s.input.joystick.transform };
		GameObject game = Obj ("Game");
		// The player and the game share the Game object, and the player is made first because
		// sc_game takes it as script_player.
		s.player = Add<sc_player> (game, ("script_info", s.info), ("script_input", s.input));
		s.game = Add<sc_game> (game, ("_camera", s.cam), ("language", s.language), ("script_player", s.player), ("script_info", s.info));
		s.window = Windows (s.ui, 30);
		// There is one ClassGWSit per window, with indices matching the 30 entries of s.window.
		// Without the loop every slot would be null, and scenes change single entries afterwards,
		// as Interior does with window 23's time.
		ClassGWSit[] sit = new ClassGWSit [30];
		for (int i = 0; i < 30; i++) sit [i] = new ClassGWSit ();
		s.win = Add<windows> (Obj ("Windows", s.ui), ("window", s.window), ("window_sit", sit), ("script_input", s.input),
			("script_player", s.player), ("language", s.language), ("script_game", s.game));
		// the help popup (win_helpbox), shown over the windows
		GameObject help = Obj ("helpbox", s.ui);
		help.SetActive (false);
		s.win.helpbox = Add<win_helpbox> (help, ("button_backround", LocButton ("", help.transform, 0, 0, 1, 1)),
			("button_back", LocButton ("Back", help.transform, 0.4f, 0.7f, 0.2f, 0.1f)), ("info", LocLabel ("info", help.transform, 0.2f, 0.3f)), ("language", s.language));
		return s;
	}

	// A caption button and a label for the local windows (rect as screen fractions).
	public static gui_button2 LocButton (string text, Transform parent, float x, float y, float w = 0.2f, float h = 0.08f)
	{
		// The text is both the object's name and its caption, so buttons given an empty caption
		// also get an empty name.
		gui_button2 b = Widget<gui_button2> (text, parent, x, y, w, h);
		b.text = text;
		return b;
	}
	public static gui_label LocLabel (string name, Transform parent, float x, float y, float w = 0.6f, float h = 0.06f) => Widget<gui_label> (name, parent, x, y, w, h);

	// A window: its box with a title.
	static Transform LocWin (LocalScene s, int n, string title)
	{
		// Every titled window gets the same box, 0.6 by 0.7 of the screen from (0.2, 0.15), and
		// the window's transform is returned so the caller can put its component on it.
		Widget<gui_box> ("box", s.window [n], 0.2f, 0.15f, 0.6f, 0.7f).text = title;
		return s.window [n];
	}
	/// <summary>
	/// Disables the button component and returns it, so the door, trader and talk buttons on the
	/// shared UI are created switched off.
	/// </summary>
	static gui_button2 Off (gui_button2 b) { b.enabled = false; return b; }

	// A door: its trigger, the place's mark (mission_place) and the entrance button at x on the screen.
	static sc_door Door (LocalScene s, string name, float x, float z, float bx, int entrance, int window, int level, int money, params (string, object)[] more)
	{
		GameObject d = Obj (name, null, x, 1, z);
		Box (d, new Vector3 (3, 1.6f, 3), true);
		Obj ("mission_place", d.transform).AddComponent<MeshRenderer> ().material = new Material ();
		// Each door's button sits on the shared UI at (bx, 0.5) with the door's name as its
		// caption, and it starts disabled. Opening hours run from 8 to 22, and all seven week
		// flags are true.
		sc_door door = Add<sc_door> (d, ("button", Off (LocButton (name, s.ui, bx, 0.5f))), ("entrance_num", entrance), ("window_num", window), ("level", level),
			("money", money), ("limit_hour", new Vector2 (8, 22)), ("limit_week", new [] { true, true, true, true, true, true, true }),
			("color_normal", (Color32)Color.green), ("color_closed", (Color32)Color.red),
			("script_windows", s.win), ("script_player", s.player), ("script_game", s.game), ("language", s.language));
		// Extra pairs are applied after Add, with one Set each, so a name given here is written
		// last; Town adds point 1 to its tavern door, and the exit door adds interior, can_closed
		// and point 2.
		foreach (var f in more) Set (door, f.Item1, f.Item2);
		return door;
	}

	// The closed notice (22; 23 for an interior that closes).
	static void Closed (LocalScene s, int n)
	{
		Transform w = LocWin (s, n, "");
		Add<win_closed> (w.gameObject, ("button_ok", LocButton ("OK", w, 0.4f, 0.6f)), ("info", LocLabel ("info", w, 0.25f, 0.3f)), ("script_windows", s.win), ("language", s.language));
	}

	// A grid of goods on a window.
	static gui_inventory Grid (LocalScene s, Transform w)
	{
		gui_inventory inv = Add<gui_inventory> (Obj ("grid", w, 0.25f, 0.25f).gameObject, ("script_info", s.info), ("language", s.language), ("script_windows", s.win));
		inv.transform.localScale = new Vector3 (0.5f, 0.3f, 1);
		return inv;
	}

	// The goods shop (19): the stock handed over by the trader or the doctor; on 4, the armourer's category.
	static win_shop_goods ShopGoods (LocalScene s, int n = 19, string title = "Goods")
	{
		Transform w = LocWin (s, n, title);
		return Add<win_shop_goods> (w.gameObject, ("button_back", LocButton ("Back", w, 0.55f, 0.7f)), ("button_buy", LocButton ("buy", w, 0.25f, 0.7f)),
			("money", LocLabel ("money", w, 0.25f, 0.6f)), ("inventory", Grid (s, w)), ("script_windows", s.win), ("language", s.language), ("script_player", s.player), ("script_info", s.info));
	}

	// The town: the player and a trader at the tavern's door (sc_goodsman places both).
	static void Town ()
	{
		LocalScene s = Local ();
		s.language.language = 1;
		Transform w = LocWin (s, 21, "");
		Add<win_entrance> (w.gameObject, ("button_ok", LocButton ("OK", w, 0.25f, 0.7f)), ("button_back", LocButton ("Back", w, 0.55f, 0.7f)),
			("label_0", Widget<gui_text> ("name", w, 0.25f, 0.2f, 0.5f, 0.06f)), ("label_1", Widget<gui_text> ("fee label", w, 0.25f, 0.45f, 0.25f, 0.06f)),
			("money", LocLabel ("fee", w, 0.5f, 0.45f, 0.2f)), ("money1", LocLabel ("money", w, 0.5f, 0.55f, 0.2f)), ("info", LocLabel ("info", w, 0.25f, 0.3f)),
			("script_windows", s.win), ("language", s.language));
		Closed (s, 22);
		win_shop_goods shop = ShopGoods (s);
		LocWin (s, 7, "Sale");
		// The tavern door takes window 21, the win_entrance built above, with entrance 1, level 11
		// and money 10.
		Door (s, "door tavern", 0, 0, 0.05f, 1, 21, 11, 10, ("point", 1));
		GameObject g = Obj ("Goodsman");
		sc_goodsman man = Add<sc_goodsman> (g, ("spawn_player", new [] { Obj ("spawn player", g.transform).transform }),
			("spawn_pints", new [] { Obj ("spawn trader", g.transform, 2.5f, 0, 0).transform }), ("script_game", s.game), ("script_player", s.player),
			("language", s.language), ("script_windows", s.win), ("button", Off (LocButton ("talk", s.ui, 0.3f, 0.5f))), ("objects", new List<int> { 3, 6, 10 }));
		GameObject zone = Obj ("trader zone", null, 1.5f, 1, 0);
		Box (zone, new Vector3 (3, 1.6f, 3), true);
		Set (man, "hit_area", zone.AddComponent<sc_hitarea> ());
		w = LocWin (s, 20, "");
		Add<win_goodsman> (w.gameObject, ("button_back", LocButton ("Back", w, 0.55f, 0.7f)), ("label", Widget<gui_text> ("name", w, 0.25f, 0.2f, 0.5f, 0.06f)),
			("button", new [] { LocButton ("goods", w, 0.25f, 0.35f), LocButton ("sale", w, 0.25f, 0.45f) }), ("script_windows", s.win),
			("language", s.language), ("script_goodsman", man), ("shop_goods", shop));
	}

	// The tavern hall: the player among the bar (window 1), the armourer (2) and the doctor (3), town men
	// walking the paths, the talk window 28; the exit closes at night (window 23, time runs).
	static void Interior ()
	{
		LocalScene s = Local ();
		s.language.language = 1;
		s.win.window_sit [23].time = 1;
		s.game.CreateUnit (null, 0, 0, Vector3.zero, Vector3.zero, true, 1, 0, true);
		Closed (s, 22);
		Closed (s, 23);
		win_shop_goods shop = ShopGoods (s);
		Set (ShopGoods (s, 4, "Armour"), "sh_objects", true);
		foreach (var (n, t) in new [] { (7, "Sale"), (18, "Healing") }) LocWin (s, n, t);
		// The bar, armourer and doctor doors lie at x -1 with z 0, 1 and -1 and take windows 1, 2
		// and 3, whose components are built below. Their entrance numbers are 1, 2 and 6, and
		// their buttons sit side by side at bx 0.05, 0.25 and 0.45.
		Door (s, "door bar", -1, 0, 0.05f, 1, 1, 0, 0);
		Door (s, "door armourer", -1, 1, 0.25f, 2, 2, 0, 0);
		Door (s, "door doctor", -1, -1, 0.45f, 6, 3, 0, 0);
		Door (s, "door exit", -10, 0, 0.05f, 0, 0, 10, 0, ("interior", true), ("can_closed", true), ("point", 2));
		Transform w = LocWin (s, 1, "Tavern");
		Add<win_bar> (w.gameObject, ("button_back", LocButton ("Back", w, 0.55f, 0.7f)), ("button_buy", LocButton ("buy", w, 0.25f, 0.7f)),
			("money", LocLabel ("money", w, 0.25f, 0.6f)), ("inventory", Grid (s, w)), ("script_windows", s.win), ("language", s.language),
			("script_player", s.player), ("script_info", s.info), ("objects", new List<int> { 11, 12 }));
		w = LocWin (s, 2, "");
		// The four buttons form a 2 by 2 grid at x 0.25 and 0.5 and y 0.3 and 0.4, and
		// sc_armor_man gets the same count of ClassInt entries, holding 1, 2, 3 and 8.
		Add<win_armorman> (w.gameObject, ("button_back", LocButton ("Back", w, 0.55f, 0.7f)), ("button_sale", LocButton ("sale", w, 0.25f, 0.7f)),
			("label", Widget<gui_text> ("name", w, 0.25f, 0.2f, 0.5f, 0.06f)), ("button", new [] { LocButton ("0", w, 0.25f, 0.3f), LocButton ("1", w, 0.25f, 0.4f),
			LocButton ("2", w, 0.5f, 0.3f), LocButton ("3", w, 0.5f, 0.4f) }), ("script_windows", s.win), ("language", s.language), ("type", 0),
			("script_armorman", Add<sc_armor_man> (Obj ("Armourer"), ("objects", new [] { new ClassInt { value = new [] { 1 } },
			new ClassInt { value = new [] { 2 } }, new ClassInt { value = new [] { 3 } }, new ClassInt { value = new [] { 8 } } }))));
		w = LocWin (s, 3, "");
		Add<win_doctor> (w.gameObject, ("button_back", LocButton ("Back", w, 0.55f, 0.7f)), ("label", Widget<gui_text> ("name", w, 0.25f, 0.2f, 0.5f, 0.06f)),
			("button", new [] { LocButton ("heal", w, 0.25f, 0.35f), LocButton ("goods", w, 0.25f, 0.45f) }), ("script_windows", s.win), ("language", s.language),
			("script_doctor", Add<sc_doctor> (Obj ("Doctor"), ("objects", new List<int> { 10 }))), ("shop_goods", shop));
		// the talk window: entry i shows text i; 0 greets (function 1: he may not want to talk)
		ClassDialog D (int text, bool back = false, params ClassDialogButton[] b) => new ClassDialog { text = text, back = back, button = b };
		// D builds one entry; called with no button arguments, params gives an empty array rather
		// than null. The eleven entries hold text 11 and then texts 1 to 10. Entry 0 offers
		// buttons 13 and 14 with functions 2 and 4, entry 6 offers button 15 with function 5, and
		// only entry 1 has back set.
		ClassDialog[] dialog = { D (11, false, new ClassDialogButton { name = 13, function = 2 }, new ClassDialogButton { name = 14, function = 4 }),
			D (1, true), D (2), D (3), D (4), D (5), D (6, false, new ClassDialogButton { name = 15, function = 5 }), D (7), D (8), D (9), D (10) };
		dialog [0].function = 1;
		w = LocWin (s, 28, "");
		GameObject prefabs = Obj ("Prefabs");
		prefabs.SetActive (false);
		Add<win_dialog> (w.gameObject, ("button_back", LocButton ("back", w, 0.55f, 0.75f)), ("button_ob", LocButton ("", prefabs.transform, 0, 0).transform),
			("gui_text", Widget<gui_box> ("text", w, 0.25f, 0.2f, 0.5f, 0.1f)), ("lab_money", LocLabel ("money", w, 0.25f, 0.65f, 0.2f)), ("dialog", dialog),
			("button_step", 0.1f), ("button_pos", new Vector2 (0.25f, 0.35f)), ("button_scale", new Vector2 (0.3f, 0.08f)),
			("script_windows", s.win), ("language", s.language), ("script_info", s.info), ("script_game", s.game));
		Add<sc_interior_control> (Obj ("Interior"), ("script_game", s.game), ("script_windows", s.win), ("language", s.language), ("script_info", s.info),
			("button_quit", LocButton ("Quit", s.ui, 0.8f, 0.05f)), ("button_talk", Off (LocButton ("talk", s.ui, 0.65f, 0.5f))),
			("lab_solders", Obj ("lab_solders", s.ui).transform), ("lab_solders_fon", Obj ("lab_solders_fon", s.ui).transform));
		// town men: one stands by the player, two walk between two points, the player's spot is taken
		sc_path path = Add<sc_path> (Obj ("Path"), ("mans", new [] { new ClassTownMan { clan = 4, type = 5, procent = 100, type_man = 1 } }));
		// next is an index into path.point in the order the points are added here, so this order
		// must be kept. Point 0 at (1.2, 0) and point 3 at (0, 0) refer to themselves, while
		// points 1 and 2 at z 5 and -5 refer to each other.
		foreach (var (x, z, next) in new [] { (1.2f, 0f, 0), (6f, 5f, 2), (6f, -5f, 1), (0f, 0f, 3) })
			path.point.Add (new ClassPathPoint { point = Obj ("point", path.transform, x, 0, z).transform, next = next });
	}
}
