/*
 * Tests the global map hub: the menu bar buttons, the King and Task buttons, the debug keys,
 * window history and pausing, the lord dialog and the help windows. Each test loads the map scene
 * with Map, which stores Scenes.map in m, and then works through m.gw (the hub), m.info and
 * m.window. Outcomes queued on the hub by setting apply_index and apply are carried out over the
 * next frames, so the tests step frames before they check them. Saving is checked through the
 * "save" PlayerPrefs key or by restarting the engine and loading the scene again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The global map's hub (global_windows), its menu bar, the lord dialog and the help windows.
public class MapTests : SceneTest
{
	MapScene m;
	void Map () { Load ("map"); m = Scenes.map; }
	static void Key (KeyCode k) { Input.PressKey (k); Frames (1); }
	// A window opens in one frame and draws from the next.
	void Open (int w) { m.gw.ActivateWindow (true, w); Frames (1); }

	[Fact]
	public void MenuBarOpensItsWindowsAndSaves ()
	{
		Map ();
		// Each menu bar caption is paired with the window number it must open and show.
		foreach (var (caption, w) in new [] { ("Menu", 0), ("Map", 1), ("Army", 72), ("Statistics", 63), ("Info", 36), ("Inventory", 15) }) {
			Click (caption);
			Assert.Equal (w, m.gw.window_num);
			Assert.True (m.window [w].gameObject.activeSelf);
		}
		m.gw.ActivateWindow (false, 0);
		m.info.money = 4321;
		m.info.fame = 77;
		// War is declared between clans 0 and 1 before saving so that the reload can show the
		// respect values were saved: -1 both ways, while clan 0 keeps 10 toward clan 2.
		m.game.AddDeclareWar (0, 1, 0, "");
		Click ("Save");
		Assert.Contains ("[label] Save", Screen ());
		// Ten frames let the save finish before Restart throws the scene state away.
		Frames (10);
		Restart ();
		Map ();
		Assert.Equal ((4321, 77, -1, -1, 10), (m.info.money, m.info.fame, m.info.clan [0].respect [1], m.info.clan [1].respect [0], m.info.clan [0].respect [2]));
	}

	[Fact]
	public void KingButtonNamesTheFirstUnmetNeedThenMakesAWarlord ()
	{
		Map ();
		Click ("King");
		Frames (1);
		// The King button checks its needs in order and names the first one that is unmet: fame
		// 200, then respect 100, then lord support 10.
		Assert.Equal ((12, 7), (m.gw.window_num, m.gw.help_index));
		Assert.Contains ("Not enough fame. Needed: 200", Screen ());
		m.info.fame = 200;
		Click ("King");
		Assert.Equal ((8, " 100"), (m.gw.help_index, m.gw.help_text_1));
		m.info.respect = 100;
		Click ("King");
		Assert.Equal ((18, " 10"), (m.gw.help_index, m.gw.help_text_1));
		m.info.lord_support = 10;
		Click ("King");
		Frames (1);
		// When all three needs are met it asks for confirmation in window 9 with question 19 and
		// outcome 6.
		Assert.Equal ((9, 19, 6), (m.gw.window_num, m.gw.help_index, m.gw.apply_index));
		Click ("OK");
		Frames (1);
		Assert.Equal ((2, 12, 20), (m.lord.global_unit.king, m.gw.window_num, m.gw.help_index));
		Assert.Contains ("You are the warlord now!", Screen ());
		// a warlord of a clan without castles
		Click ("King");
		// Once the player is warlord, King shows help 6 instead.
		Assert.Equal (6, m.gw.help_index);
	}

	[Fact]
	public void TaskKeysAndApplyFollowTheState ()
	{
		Map ();
		Click ("Task");
		Assert.Equal (24, m.gw.help_index);
		PlayerPrefs.SetString ("task_info", "Find the sword");
		Click ("Task");
		Frames (1);
		Assert.Contains ("Find the sword - your task.", Screen ());
		Key (KeyCode.M);
		// M sets the money to 100001000 and fame, respect, throne and lord support to 1000 each.
		Assert.Equal ((100001000, 1000, 1000, 1000, 1000), (m.info.money, m.info.fame, m.info.respect, m.info.throne, m.info.lord_support));
		Key (KeyCode.T);
		Assert.Equal (1, m.game.time.day1);
		Key (KeyCode.L);
		Assert.True (m.info.add_level);
		Assert.Equal (2, m.info.clan [0].units [0].level);
		m.info.Save ();
		Key (KeyCode.R);
		// After an explicit save, R clears the save flag back to 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("save"));

		// crown (the clan's king steps down), dethrone (two thirds of the money over 10000 go), warlord and back
		Image king = Field<Button> (m.gw, "button_king_ui").image;
		Sprite[] icons = m.gw.icons_but_king;
		Assert.Equal (icons [0], king.sprite);
		// Sven starts a clan 0 of his own and so becomes its king; outcome 4 must take his crown
		// when it crowns the player.
		m.lord2.NewClan (0);
		m.gw.apply_index = 4;
		m.gw.apply = true;
		Frames (2);
		// After two frames the crowning has run: it opens help 11 in window 12 and clears the
		// apply flag.
		Assert.Equal ((1, 0, 11, 12, false), (m.lord.global_unit.king, m.lord2.global_unit.king, m.gw.help_index, m.gw.window_num, m.gw.apply));
		Assert.Equal (icons [1], king.sprite);
		m.info.money = 30000;
		m.gw.apply_index = 5;
		m.gw.apply = true;
		Frames (2);
		// Dethroning 30000 takes two thirds, 20000, and leaves 10000.
		Assert.Equal ((0, 10000), (m.lord.global_unit.king, m.info.money));
		Assert.Equal (icons [0], king.sprite);
		m.info.SetKing (m.lord, 2);
		m.gw.apply_index = 7;
		m.gw.apply = true;
		Frames (1);
		// Outcome 7 takes the warlord rank set by SetKing (m.lord, 2) back to 0 within one frame.
		Assert.Equal (0, m.lord.global_unit.king);

		Image difficulty = Field<Image> (m.gw, "img_difficulty");
		Assert.Equal (m.info.image_difficulty [1], difficulty.sprite);
		m.info.difficulty = 3;
		// The difficulty sprite follows m.info.difficulty frame by frame, so one frame is enough
		// to show the change.
		Frames (1);
		Assert.Equal ("very hard", difficulty.sprite.name);
	}

	[Fact]
	public void WindowsPauseKeepHistoryAndGoBack ()
	{
		Map ();
		GameObject input = Field<Transform> (m.gw, "input").gameObject, cam = Camera.main.gameObject;
		m.gw.ActivateWindow (true, 72);
		// Window 72 pauses time and hides the map input but keeps the main camera on.
		Assert.Equal ((0f, false, true), (Time.timeScale, input.activeSelf, cam.activeSelf));
		// The fourth argument false turns the map camera off while this window is open.
		m.gw.ActivateWindow (true, 1, 0, false);
		Assert.False (cam.activeSelf);
		m.gw.ActivateWindow (true, 11);
		// Window 11 runs the game at normal speed again.
		Assert.Equal (1f, Time.timeScale);
		m.gw.ActivateWindow (true, 1);
		Assert.Equal (new [] { 72, 11, 1 }, m.gw.history);
		m.gw.Back ();
		// Back closes the top window and reopens the one before it in the history.
		Assert.Equal ((11, false), (m.gw.window_num, m.window [1].gameObject.activeSelf));
		m.gw.Back ();
		m.gw.Back ();
		// Emptying the history brings back time, input and camera and leaves no window open.
		Assert.Equal ((1f, true, true, 0), (Time.timeScale, input.activeSelf, cam.activeSelf, m.gw.history.Count));
		Assert.DoesNotContain (m.window, w => w.gameObject.activeSelf);
		m.gw.ActivateWindow (true, 63);
		m.gw.ActivateWindow (true, 0);
		// Opening window 0 after another window leaves the history empty.
		Assert.Empty (m.gw.history);

		m.gw.SelectList (5, 0);
		m.gw.SelectList (7, 1);
		Assert.Equal ((5, true, 7, true), (m.gw.list_index_0, m.gw.select_list_0, m.gw.list_index_1, m.gw.select_list_1));
		m.gw.SelectObject (0, new List<int> { 4, 5, 6 }, 9);
		m.gw.SelectObject (1, new List<int> { 4, 5, 6 }, 1);
		// An index past the end is clamped to the last element: 9 in the list of 4, 5 and 6 gives
		// index 2 and object 6, while 1 gives index 1 and object 5.
		Assert.Equal ((6, 2, 5, 1), (m.gw.object_index, m.gw.select_index, m.gw.object_index1, m.gw.select_index1));
		m.gw.SelectObject (0, new List<int> (), 3);
		// An empty list gives index 0 and object 0 and still marks an object chosen.
		Assert.Equal ((0, 0, true), (m.gw.object_index, m.gw.select_index, m.gw.select_object));

		GameObject check = Field<Transform> (m.gw, "task_checkbox").gameObject;
		m.gw.CheckTask ();
		Assert.False (check.activeSelf);
		PlayerPrefs.SetString ("task_info", "x");
		m.gw.CheckTask ();
		// The task checkbox follows the "task_info" key on each call to CheckTask.
		Assert.True (check.activeSelf);

		m.gw.ActivateWindow (true, 72);
		m.gw.LoadLevel (6);
		// LoadLevel also unpauses, since window 72 had stopped time.
		Assert.Equal ((1f, 6, "Loading"), (Time.timeScale, PlayerPrefs.GetInt ("LoadLevel"), Application.requested_level));
	}

	[Fact]
	public void LordDialogAnswersByTheRules ()
	{
		Map ();
		sc_global_unit lord = m.gw.global_unit_1 = m.lord2;
		Open (3);
		// Clicks a dialog option and returns the dialog box's text, which is the lord's answer.
		string Ask (string caption) { Click (caption); return Field<gui_box> (m.window [3].GetComponent<gwn_dialog> (), "gui_text").text; }
		Assert.Contains ("[button] Support me as warlord", Screen ());
		Assert.Equal ("Glad to meet a famous warrior.", Ask ("Tell me of your deeds"));
		Assert.Equal ("We have already talked.", Ask ("Tell me of your deeds"));
		// Asking about deeds a second time gives a different answer and leaves fame at 10.
		Assert.Equal (10, m.info.fame);

		// Throne support is gated in order: fame 500, then respect 300, then the lord's stored
		// answer d_throne.
		Assert.Equal ("You are not famous enough.", Ask ("Support my claim to the throne"));
		m.info.fame = 500;
		Assert.Equal ("You are not respected enough.", Ask ("Support my claim to the throne"));
		m.info.respect = 300;
		lord.d_throne = 2;
		Assert.Equal ("I will not support you.", Ask ("Support my claim to the throne"));
		lord.d_throne = 0;
		string first = Ask ("Support my claim to the throne"), again = Ask ("Support my claim to the throne");
		// With d_throne at 0 the lord decides on the first ask and stores the decision in
		// d_throne, so the test branches on it: 1 means support and throne 20, any other value a
		// refusal.
		Assert.Equal (lord.d_throne == 1 ? ("You have my support.", "I have already answered.", 20) : ("I will not support you.", "I will not support you.", 0),
			(first, again, m.info.throne));
		m.info.fame = 200;
		m.info.respect = 100;
		lord.d_warlord = 1;
		Assert.Equal ("I have already answered.", Ask ("Support me as warlord"));
		lord.d_warlord = 0;
		string warlord = Ask ("Support me as warlord");
		// The warlord answer works the same way through d_warlord, with 20 added to lord support
		// on a yes.
		Assert.Equal (lord.d_warlord == 1 ? ("You have my support as warlord.", 20) : ("I will not support you.", 0), (warlord, m.info.lord_support));

		sc_global_move move = lord.GetComponent<sc_global_move> ();
		move.dialog_want_gome = 1;
		Assert.Equal ("I refuse.", Ask ("Follow me"));
		move.dialog_want_gome = 0;
		Assert.Equal ("As you command.", Ask ("Follow me"));
		Vector3 p = lord.transform.position;
		m.gw.ActivateWindow (false, 0);
		Frames (10);
		// A lord told to follow must be closer to the player after ten unpaused frames than he was
		// before.
		Assert.True (Vector3.Distance (lord.transform.position, m.lord.transform.position) < Vector3.Distance (p, m.lord.transform.position));
		Open (3);
		lord.fight = true;
		Assert.Equal ("I am in a battle.", Ask ("Follow me"));
		lord.fight = false;

		m.lord.global_unit.king = 1;
		Assert.Equal ("You are already the king.", Ask ("Support my claim to the throne"));
		move.dialog_want_gocastle = 1;
		Ask ("Attack a castle");
		// As king, "Attack a castle" opens window 68 with its attack flag on.
		Assert.Equal ((68, true), (m.gw.window_num, m.window [68].GetComponent<gwn_gocastle> ().attack));
		m.lord.global_unit.king = 2;
		Open (3);
		Assert.Equal ("You are already the warlord.", Ask ("Support me as warlord"));
		Assert.Equal ("I refuse.", Ask ("Go to a castle"));
		move.dialog_want_gocastle = 0;
		Ask ("Go to a castle");
		// With dialog_want_gocastle at 1 the lord refuses; at 0 "Go to a castle" opens window 68
		// with attack off.
		Assert.Equal ((68, false), (m.gw.window_num, m.window [68].GetComponent<gwn_gocastle> ().attack));

		Open (3);
		lord.global_unit.unit_count = lord.global_unit.max_units + 1;
		// An army above max_units refuses to trade, and one soldier is enough to open trading in
		// window 11.
		Assert.Equal ("My army is too large.", Ask ("Trade soldiers"));
		lord.global_unit.unit_count = 1;
		Ask ("Trade soldiers");
		Assert.Equal ((11, 0), (m.gw.window_num, m.gw.body_screen_interior));
		Open (3);
		Ask ("Let us fight");
		Assert.Equal (5, m.gw.window_num);
		Open (3);
		Click ("Back");
		Assert.False (m.window [3].gameObject.activeSelf);

		// an entry with a function forks: DialogDoubleFunction (1) is false for a warlord, so the next entry shows
		gwn_dialog d = m.window [3].GetComponent<gwn_dialog> ();
		// Builds a dialog entry with the given text index and function and no buttons.
		ClassDialog E (int text, int function) => new ClassDialog { text = text, function = function, button = new ClassDialogButton [0] };
		Scenes.Set (d, "dialog", new [] { E (1, 1), E (2, 0) });
		Open (3);
		// The player is still warlord here, so function 1 fails and entry 2 shows.
		Assert.Equal ("Tell me of your deeds", Field<gui_box> (d, "gui_text").text);
		m.lord.global_unit.king = 0;
		Open (3);
		Assert.Equal ("Greetings. What brings you here?", Field<gui_box> (d, "gui_text").text);
	}

	[Fact]
	public void HelpShowsItsMessageAndReturns ()
	{
		Map ();
		m.gw.help_text_0 = "A: ";
		m.gw.help_text_1 = " 5";
		m.gw.help_index = 4;
		m.gw.ActivateWindow (true, 72);
		Open (12);
		// The help label is help_text_0, then the message for help_index 4, then help_text_1.
		Assert.Contains ("[label] A: Not enough silver. 5", Screen ());
		Click ("Back");
		// Back returns to window 72 and clears both help texts.
		Assert.Equal ((72, "", ""), (m.gw.window_num, m.gw.help_text_0, m.gw.help_text_1));
		m.gw.back_level = 14;
		Open (12);
		Click ("Back");
		// A set back_level takes priority over the history, and Back resets it to -1.
		Assert.Equal ((14, -1), (m.gw.window_num, m.gw.back_level));
		m.info.add_level = true;
		Open (12);
		Click ("Back");
		// A pending level-up sends Back to window 24 instead, which becomes the only entry in the
		// history.
		Assert.Equal (24, m.gw.window_num);
		Assert.Equal (new [] { 24 }, m.gw.history);
		m.gw.back_level = 63;
		Open (9);
		Click ("OK");
		// OK in window 9 sets apply and goes to back_level, which is reset to -1.
		Assert.Equal ((true, 63, -1), (m.gw.apply, m.gw.window_num, m.gw.back_level));

		m.gw.ActivateWindow (false, 0);
		m.gw.Help (2);
		Frames (1);
		// Help (2) shows the simple help panel, not window 12, and Back hides it.
		Assert.Equal (2, m.gw.help_simple_index);
		Assert.Contains ("[label] The inventory is full.", Screen ());
		Click ("Back");
		Assert.False (Field<Transform> (m.gw, "help_simple").gameObject.activeSelf);
	}
}
