using UnityEngine;

// The arena: a door opens the arena menu (win_fight, window 13); the opponent picker (14), the bet (15)
// and sc_underground with the fighters' two places.
public static partial class Scenes
{
	static void RegisterArena () { scenes ["arena"] = Arena; levels [5] = "arena"; }

	static void Arena ()
	{
		LocalScene s = Local ();
		s.game.fight = true;
		s.language.language = 1;
		// The unit is created at (0, 0, -20), the spot where both doors stand.
		s.game.CreateUnit (null, 0, 0, new Vector3 (0, 0, -20), Vector3.zero, true, 0, 0, true);
		// The fighters' places stand 4 units either side of the arena centre and are turned 90 and
		// -90 degrees, so they face each other.
		Transform arena = Obj ("Arena").transform, p0 = Obj ("point 0", arena, -4).transform, p1 = Obj ("point 1", arena, 4).transform;
		p0.eulerAngles = new Vector3 (0, 90, 0);
		p1.eulerAngles = new Vector3 (0, -90, 0);
		sc_underground fight = Add<sc_underground> (arena.gameObject, ("money", 50), ("can_bow", true), ("point", new [] { p0, p1 }));
		// the doors where the player stands: the arena menu, and the exit, whose entrance window shows the money
		Door (s, "Arena", 0, -20, 0.4f, 3, 13, 0, 0);
		// Both doors share one spot; their buttons sit at 0.4 and 0.1 across the screen, so both
		// can show at once.
		Door (s, "Exit", 0, -20, 0.1f, 0, 21, 10, 0);
		Transform w21 = LocWin (s, 21, "");
		Add<win_entrance> (w21.gameObject, ("button_ok", LocButton ("OK", w21, 0.25f, 0.7f)), ("button_back", LocButton ("Back", w21, 0.55f, 0.7f)),
			("label_0", Widget<gui_text> ("name", w21, 0.25f, 0.2f, 0.5f, 0.06f)), ("label_1", Widget<gui_text> ("fee label", w21, 0.25f, 0.45f, 0.25f, 0.06f)),
			("money", LocLabel ("fee", w21, 0.5f, 0.45f, 0.2f)), ("money1", LocLabel ("money", w21, 0.5f, 0.55f, 0.2f)), ("info", LocLabel ("info", w21, 0.25f, 0.3f)),
			("script_windows", s.win), ("language", s.language));
		// The body screen stays hidden; win_fight_units receives its sc_body_screen.
		GameObject body = Obj ("Body screen");
		body.SetActive (false);
		Transform w13 = LocWin (s, 13, ""), w14 = LocWin (s, 14, ""), w15 = LocWin (s, 15, "");
		// The three bet sizes pair by position with the three buttons below, so the two arrays
		// must keep the same length and order.
		win_bet bet = Add<win_bet> (w15.gameObject, ("label", LocLabel ("bet", w15, 0.2f, 0.2f)), ("button_back", LocButton ("Back", w15, 0.55f, 0.8f)),
			("button_ok", LocButton ("OK", w15, 0.25f, 0.8f)), ("money", new [] { 10, 50, 100 }),
			("button", new [] { LocButton ("", w15, 0.1f, 0.4f), LocButton ("", w15, 0.4f, 0.4f), LocButton ("", w15, 0.7f, 0.4f) }),
			("script_windows", s.win), ("language", s.language), ("script_player", s.player), ("script_fight", fight));
		gui_text[] label = new gui_text [4];
		gui_bar[] bar = new gui_bar [4];
		// Four rows start at 0.3 and are 0.1 apart; each label shares its row with the matching
		// bar.
		for (int i = 0; i < 4; i++) {
			label [i] = Widget<gui_text> ("label " + i, w14, 0.5f, 0.3f + i * 0.1f, 0.15f, 0.06f);
			bar [i] = Widget<gui_bar> ("bar " + i, w14, 0.7f, 0.3f + i * 0.1f, 0.2f, 0.06f);
		}
		gui_list list = Widget<gui_list> ("list", w14, 0.05f, 0.1f, 0.4f, 0.7f);
		Set (list, "script_windows", s.win);
		win_fight_units units = Add<win_fight_units> (w14.gameObject, ("button_ok", LocButton ("OK", w14, 0.25f, 0.85f)),
			("button_back", LocButton ("Back", w14, 0.55f, 0.85f)), ("tumbler_bow", Widget<gui_tumbler> ("bow", w14, 0.5f, 0.7f, 0.2f, 0.08f)),
			("list", list), ("label_level", Widget<gui_text> ("level", w14, 0.5f, 0.1f, 0.3f, 0.06f)),
			("label_money", LocLabel ("fee", w14, 0.7f, 0.2f, 0.2f)), ("label_0", LocLabel ("fee title", w14, 0.5f, 0.2f, 0.2f)), ("label", label), ("bar", bar),
			("script_windows", s.win), ("script_player", s.player), ("script_info", s.info), ("script_game", s.game), ("script_fight", fight),
			("script_bet", bet), ("language", s.language), ("body_screen", body.AddComponent<sc_body_screen> ()));
		Add<win_fight> (w13.gameObject, ("button_back", LocButton ("Back", w13, 0.4f, 0.8f)), ("label", Widget<gui_text> ("title", w13, 0.4f, 0.1f, 0.2f, 0.06f)),
			("button", new [] { LocButton ("", w13, 0.4f, 0.3f), LocButton ("", w13, 0.4f, 0.5f) }), ("script_windows", s.win), ("script_info", s.info),
			("script_units", units), ("language", s.language));
	}
}
