using System;
using System.Collections.Generic;
using UnityEngine;

// The battle scene. `fight` takes the armies of a FightInfo object that a scene before kept (the global
// map's window 5 hands them over); without one sc_fight makes its test armies.
public static partial class Scenes
{
	static void RegisterFight ()
	{
		scenes ["fight"] = Fight;
		levels [6] = "fight";
	}

	/// <summary>
	/// A null text leaves the widget's own text untouched.
	/// </summary>
	static T FightW<T> (string name, Transform parent, float x, float y, float w = 0.14f, float h = 0.07f, string text = null) where T : Component
	{
		T c = Widget<T> (name, parent, x, y, w, h);
		if (text != null) Set (c, "text", text);
		return c;
	}

	/// <summary>
	/// Every siege object starts inactive, with health_max 1000.
	/// </summary>
	static sc_siege FightSiege (string name, Transform parent, float x, float z)
	{
		GameObject g = Obj (name, parent, x, 0, z);
		g.SetActive (false);
		return Add<sc_siege> (g, ("health_max", 1000));
	}

	static sc_siege FightRam (string name, Transform parent, float x, sc_gate gate, bool animated)
	{
		// Rams stand at z -30; only their x differs.
		sc_siege s = FightSiege (name, parent, x, -30);
		s.gameObject.AddComponent<Rigidbody> ().drag = 10;
		s.gameObject.AddComponent<AudioSource> ();
		// Only an animated ram gets a model with an Animator; otherwise a stays null and no
		// sc_wc_animator is added.
		Animator a = animated ? Obj ("model", s.transform).AddComponent<Animator> () : null;
		sc_wall_crusher2 ram = Add<sc_wall_crusher2> (s.gameObject, ("gate_script", gate), ("script_siege", s), ("sound_hit", new [] { new AudioClip () }), ("animator", a));
		if (animated) Add<sc_wc_animator> (a.gameObject, ("script", ram));
		return s;
	}

	static sc_siege FightTower (string name, Transform parent, float x, float z)
	{
		sc_siege s = FightSiege (name, parent, x, z);
		Add<sc_siege_tower> (s.gameObject, ("animator", s.gameObject.AddComponent<Animator> ()));
		return s;
	}

	static void Fight ()
	{
		LocalScene s = Local ();
		s.game.fight = true;
		Transform prefabs = Obj ("Prefabs").transform;
		// An inactive parent keeps the templates under it from running while they wait to be
		// copied.
		prefabs.gameObject.SetActive (false);
		GameObject cat = Obj ("catapult", prefabs);
		Add<sc_siege> (cat, ("health_max", 1000));
		cat.AddComponent<sc_catapult> ();
		// s.info.objects must hold an entry whose first name is catapult; otherwise FindIndex
		// gives -1 and the index on the next line fails.
		int cat_index = Array.FindIndex (s.info.objects, o => o.objects_name.Length > 0 && o.objects_name [0] == "catapult");
		s.info.objects [cat_index].objects [0] = cat.transform;
		s.game.squad_catapult = Obj ("squad_catapult", prefabs).AddComponent<sc_scuad_soldier> ().transform;
		// the camera's arrow to an enemy
		sc_camera camera = s.cam.gameObject.AddComponent<sc_camera> ();
		camera.arrow = Obj ("arrow", s.cam).AddComponent<sc_arrow> ();
		s.player.script_camera = camera;

		// the field: spawn corners (combinations 0-1 near, 2-3 far), the near-fight points, the castle gate with rams and towers, ships
		Transform f = Obj ("Fight").transform;
		Transform[] spawn = { Obj ("spawn 0", f, -30, 0, -30).transform, Obj ("spawn 1", f, 30, 0, 30).transform, Obj ("spawn 2", f, 30, 0, -30).transform, Obj ("spawn 3", f, -30, 0, 30).transform };
		// The gate stands at x 60 with 2000 health, in line with the rams at x 60 and 64.
		sc_gate gate = Add<sc_gate> (Obj ("gate", f, 60, 0, 0), ("health", 2000));
		// the battle's own canvas: the squad menu's button
		Transform canvas = Obj ("fight canvas", s.ui).transform;
		canvas.gameObject.SetActive (false);
		// fight_far_commbin 1 names the second spawn combination, corners 2 and 3.
		sc_fight fight = Add<sc_fight> (f.gameObject, ("input_ob", s.input.transform), ("input_canvas_ob", canvas), ("audio_horn", f.gameObject.AddComponent<AudioSource> ()),
			("lab_lr", FightW<gui_label> ("loading", s.ui, 0.4f, 0.85f, 0.2f, 0.05f, "Loading resources")), ("load_recources", true),
			("spawn_unit", spawn), ("spawn_near_fight", new [] { Obj ("near 0", f, 0, 0, -12).transform, Obj ("near 1", f, 0, 0, 12).transform }),
			("spawn_combination", new [] { new ClassInt { value = new [] { 0, 1 } }, new ClassInt { value = new [] { 2, 3 } } }), ("fight_far_commbin", 1),
			("sworder_point", new [] { new ClassTransformList (), new ClassTransformList () }), ("archer_point", new [] { new ClassTransformList (), new ClassTransformList () }),
			("siege_tower", new [] { FightRam ("ram", f, 60, gate, false), FightTower ("tower 1", f, 50, -20), FightTower ("tower 2", f, 70, -20), FightRam ("ram2", f, 64, gate, true) }),
			("siege_ship", new [] { FightTower ("ship 0", f, -60, 0), FightTower ("ship 1", f, -60, 20) }),
			("fight_sit", new [] { new ClassFS (), new ClassFS () }), ("unit_loss", new ClassAutoFightUnit ()), ("tactic_team", 0),
			("script_windows", s.win), ("script_gate", gate));
		// serialized lists are never null in Unity
		s.win.global_unit_0 = s.win.global_unit_1 = new List<ClassGlobalMapUnit> ();
		s.game.script_fight = fight;

		// the squad menu, which the canvas button "Squads" opens (sc_squad_controll), with the squads of the player's
		// soldiers: one for all or the swordsmen (the menu's entries 0 and 1), one for the archers
		Transform sq = Obj ("SquadMenu", s.ui).transform;
		GameObject menu = Obj ("squad menu", sq), but = Obj ("Squads", canvas);
		menu.SetActive (false);
		sc_squad_controll controll = Add<sc_squad_controll> (sq.gameObject, ("menu", menu.transform), ("input", s.input.transform), ("button", but.AddComponent<gui_convas_button> ()));
		but.AddComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => controll.Activate (true));
		s.player.squad_menu = sq;
		sc_squad infantry = Obj ("squad 0", menu.transform).AddComponent<sc_squad> ();
		sc_squad[] squads = { infantry, infantry, Obj ("squad 1", menu.transform).AddComponent<sc_squad> () };
		// Row buttons are 0.15 apart from x 0.1, so the third sits at 0.4; IndexOf finds the first
		// equal caption, so captions in one row must differ.
		gui_button_active[] B (float y, params string[] t) => Array.ConvertAll (t, c => FightW<gui_button_active> (c, menu.transform, 0.1f + 0.15f * Array.IndexOf (t, c), y, text: c));
		// The three squad menu entries pair by index with the three squad_ob entries.
		Add<sc_squard_menu> (menu, ("input", s.input.transform), ("squad_menu", new [] { new ClassSquadMenu (), new ClassSquadMenu (), new ClassSquadMenu () }),
			("but_squad_player", but.GetComponent<gui_convas_button> ()),
			("but_solder", B (0.1f, "All", "Swordsmen", "Archers")), ("but_squad", B (0.2f, "Line", "Wedge", "Loose")), ("but_command", B (0.3f, "Hold", "Charge")),
			("but_cat_com", B (0.5f, "Cease", "Shoot")), ("but_cat_tar", B (0.6f, "At men", "At engines")), ("but_close", FightW<gui_button2> ("close", menu.transform, 0.8f, 0.1f, text: "Close")),
			("squad_ob", squads), ("script_player", s.player), ("script_game", s.game));

		// window 26: the losses; window 27: the armies
		Transform w = s.window [26];
		// L and U read w when they are called, not when they are declared, so every L call must
		// finish before w moves to window 27.
		gui_list L (string n, float x) { gui_list l = FightW<gui_list> (n, w, x, 0.3f, 0.35f, 0.45f); Set (l, "script_windows", s.win); return l; }
		Add<win_fight_loss> (w.gameObject, ("button_exit", FightW<gui_button2> ("exit", w, 0.3f, 0.85f)), ("button_fight", FightW<gui_button2> ("fight", w, 0.55f, 0.85f)),
			("lab_winer", FightW<gui_label> ("winner", w, 0.4f, 0.1f)), ("lab_loss_0", FightW<gui_label> ("loss 0", w, 0.1f, 0.2f)), ("lab_loss_1", FightW<gui_label> ("loss 1", w, 0.55f, 0.2f)),
			("list_0", L ("list 0", 0.1f)), ("list_1", L ("list 1", 0.55f)), ("script_windows", s.win), ("script_info", s.info), ("script_fight", fight),
			("language", s.language), ("loss_unit", new ClassAutoFightUnit ()));
		// From here on w names window 27, which is what U builds on.
		w = s.window [27];
		gui_units_info2 U (string n, float x) {
			gui_units_info2 u = FightW<gui_units_info2> (n, w, x, 0.1f, 0.35f, 0.6f);
			Set (u, "script_info", s.info); Set (u, "language", s.language); Set (u, "gui_style_text", new GUIStyle ()); Set (u, "slot_size", new Vector2 (0.3f, 0.05f));
			return u;
		}
		Add<win_fight_solders> (w.gameObject, ("button_exit", FightW<gui_button2> ("exit", w, 0.3f, 0.85f)), ("button_fight", FightW<gui_button2> ("fight", w, 0.55f, 0.85f)),
			("list_info_0", U ("army 0", 0.1f)), ("list_info_1", U ("army 1", 0.55f)), ("script_windows", s.win), ("script_info", s.info), ("script_fight", fight), ("language", s.language));
	}
}
