/*
 * Drives the map scene through its menus the way a player would, by clicking captions, tapping
 * screen points and stepping frames, then asserting on the hub's public state (window_num, the
 * unit lists, help_index, prices) and on the drawn text. Each test loads the map scene afresh
 * through Map or Town, which store Scenes.map in m; the helpers then reach windows by number
 * through m.window and m.gw. Frames are stepped after most actions because a window opens in one
 * frame and draws in the next, and saving and movement take more frames than that.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The map's menus: gwn_many_units, gwn_map, gwn_menu, gwn_menu_difficulty, the town menus with the recruit
// pool, and the army lists, in the map scene.
public class MapMenusTests : SceneTest
{
	MapScene m;
	void Map () { Load ("map"); m = Scenes.map; }
	// A window opens in one frame and draws from the next.
	void Open (int w) { m.gw.ActivateWindow (true, w); Frames (1); }
	/// <summary>
	/// Fetches the component of type T on window number w, for reading the private fields of
	/// windows that are not open yet.
	/// </summary>
	T W<T> (int w) => m.window [w].GetComponent<T> ();
	// A button whose caption another drawn button has too.
	static void Press (Component b) { GUI.Click (gui_button.ScreenRect (b.transform).center); Frames (2); }
	// The player reaches the town.
	void Town (int w) { Map (); Meet (m.town); Open (w); }
	/// <summary>
	/// Looked up by its object name on every read, so a test can move the robber army and read it
	/// again.
	/// </summary>
	sc_global_unit Grim => GameObject.Find ("Bandits").GetComponent<sc_global_unit> ();

	[Fact]
	public void PlayerStoppingAtTheTownOrALordMeetsItOthersMeetNobody ()
	{
		Map ();
		Click ("Map");
		Frames (1);
		Click ("Target");
		// The tap aims at the town's screen point as seen by the map window's own camera, which
		// sets the lord's destination there.
		Tap (Field<Camera> (W<gwn_map> (1), "_camera").WorldToScreenPoint (m.town.transform.position));
		// 220 frames leaves time for the lord to walk to the town and stop, which opens the
		// meeting menu.
		Frames (220);
		sc_global_unit town = m.town.GetComponent<sc_global_unit> ();
		// Window 8 is the town menu: the player is side 0 and the town side 1, with the town in
		// unit_1 and unit_0 left empty.
		Assert.Equal ((8, m.lord, town), (m.gw.window_num, m.gw.global_unit_0, m.gw.global_unit_1));
		Assert.Equal (new [] { town }, m.gw.unit_1);
		Assert.Empty (m.gw.unit_0);
		Click ("Wait");
		Near (m.town.transform.position, m.lord.transform.position);
		Meet (m.lord2);
		// Meeting a lord instead opens window 3, the dialog, with the lord in unit_0 and unit_1
		// left empty.
		Assert.Equal ((3, m.lord2), (m.gw.window_num, m.gw.global_unit_1));
		Assert.Equal (new [] { m.lord2 }, m.gw.unit_0);
		Assert.Empty (m.gw.unit_1);
		Assert.Contains ("Let us fight", Screen ());
		// a town of the player's clan opens the menu with town control
		m.gw.ActivateWindow (false, 0);
		// Once the player is in clan 1 the town is their own, so the meeting opens window 10
		// rather than 8.
		m.lord.NewClan (1);
		Meet (m.town);
		Assert.Equal (10, m.gw.window_num);
		// a lord stopping at the player's place meets nobody
		m.gw.ActivateWindow (false, 0);
		m.lord2.GetComponent<sc_global_move> ().Go (m.lord.transform.position, null);
		Frames (200);
		Near (m.lord.transform.position, m.lord2.transform.position);
		// No window may open when another army walks onto the player.
		Assert.DoesNotContain (m.window, w => w.gameObject.activeSelf);
	}

	[Fact]
	public void ManyArmiesMetAreListedAndGoMeetsTheChosenOne ()
	{
		Map ();
		// Grim is placed close to Sven, so meeting Sven finds both armies and the list window 53
		// opens instead of the dialog.
		Grim.transform.position = new Vector3 (11.5f, 0, 0);
		Meet (m.lord2);
		Assert.Contains ("[button] Jarl Sven(26)", Screen ());
		Assert.Equal (m.info.clan [3].color, Field<gui_list> (W<gwn_many_units> (53), "list").colors [1]);
		Click ("Grim the robber(13)");
		// Clicking Grim's row selects row 1, and Go must then lead to him rather than to the army
		// the player first met.
		Assert.Equal (1, m.gw.list_index_0);
		Click ("Go");
		Assert.False (m.window [53].gameObject.activeSelf);
		Frames (10);
		Near (Grim.transform.position, m.lord.transform.position);
		Assert.Equal ((3, Grim), (m.gw.window_num, m.gw.global_unit_1));
		Assert.Equal (new [] { Grim }, m.gw.unit_0);
	}

	[Fact]
	public void MapZoomsPansAndSetsTheDestination ()
	{
		Map ();
		gwn_map map = W<gwn_map> (1);
		Camera c = Field<Camera> (map, "_camera");
		m.lord.transform.position = new Vector3 (5, 0, 8);
		Open (1);
		// Opening the map centres its camera 100 units above the lord at (5, 8).
		Near (new Vector3 (5, 100, 8), c.transform.position);
		string s = Screen ();
		foreach (string t in new [] { "Northern kingdom", "Southern kingdom", "Robbers", "Grim-13" }) Assert.Contains (t, s);
		Assert.DoesNotContain ("Sven-26", s);
		Assert.Equal (m.info.clan [2].color, Field<gui_label[]> (map, "lab_clan_name") [1].color);
		Click ("+");
		// Each zoom click changes the orthographic size by 2: 50 becomes 48 on "+" and goes back
		// to 50 on "-".
		Assert.Equal (48, c.orthographicSize, 3);
		Click ("-");
		Assert.Equal (50, c.orthographicSize, 3);
		// a 100-pixel drag is clamped to a step of 2, times the zoom factor 50/20
		Input.SetTouches (new Touch { deltaPosition = new Vector2 (100, 0) });
		Frames (2);
		// With the step of 5, the camera moves from the lord's x of 5 to 0.
		Assert.Equal (0, c.transform.position.x, 3);
		Click ("Target");
		Vector3 far = new Vector3 (-40, 0, 40);
		Tap (c.WorldToScreenPoint (far));
		Near (far, m.player.target.position);
		Assert.True (Field<Transform> (map, "icon_target").gameObject.activeSelf);
		Frames (10);
		// The lord starts at (5, 0, 8), about 55.2 from (-40, 0, 40), so a distance under 54 shows
		// he has moved toward the target within 10 frames.
		Assert.True (Vector3.Distance (m.lord.transform.position, far) < 54);
		// a touch sets the destination where it falls, as the mouse does
		Vector3 touched = new Vector3 (-20, 0, 30);
		Input.SetTouches (new Touch { position = c.WorldToScreenPoint (touched), phase = TouchPhase.Began });
		Frames (1);
		Near (touched, m.player.target.position);
		Click ("OK");
		Assert.False (m.window [1].gameObject.activeSelf);
		// OK closes the map and also releases the target button, so the next tap on the map does
		// not set a destination.
		Assert.False (Field<gui_button_active> (map, "button_target").pressed);
	}

	/// <summary>
	/// Sets the pointer first, then presses the left button, so the press lands at p on the next
	/// frame.
	/// </summary>
	static void Tap (Vector3 p) { Input.SetMousePosition (p); Input.PressKey (KeyCode.Mouse0); Frames (1); }
	/// <summary>
	/// Positions come from movement and projection, so they are compared within 0.01 rather than
	/// exactly.
	/// </summary>
	static void Near (Vector3 a, Vector3 b) => Assert.True (Vector3.Distance (a, b) < 0.01f, a + " != " + b);

	[Fact]
	public void MapKeepsItsBoundsAndShowsTheMarkerOnlyFarOff ()
	{
		Map ();
		gwn_map map = W<gwn_map> (1);
		Camera c = Field<Camera> (map, "_camera");
		Open (1);
		c.orthographicSize = 20;
		Click ("+");
		// 20 is the smallest size: "+" leaves it at 20.
		Assert.Equal (20, c.orthographicSize);
		// the mouse drags where there is no touch; the pan stops at size_x_max
		Scenes.Set (map, "mobile", false);
		Input.HoldKey (KeyCode.Mouse0);
		Input.SetAxis ("Mouse Y", 100);
		Input.SetAxis ("Mouse X", 1);
		Frames (1);
		// The pan clamps both axes, leaving the camera at (100, 100, -1) however far the mouse
		// moves.
		Near (new Vector3 (100, 100, -1), c.transform.position);
		Click ("Target");
		m.lord.transform.position = new Vector3 (100, 0, 0);
		Tap (c.WorldToScreenPoint (new Vector3 (110, 0, 0)));
		Near (new Vector3 (110, 0, 0), m.player.target.position);
		// The lord stands 10 units from the target at (110, 0, 0), and at that range the marker
		// stays hidden.
		Assert.False (Field<Transform> (map, "icon_target").gameObject.activeSelf);
		Tap (new Vector3 (UnityEngine.Screen.width * 0.95f, 300));
		// A tap near the right edge of the screen leaves the target where it was.
		Near (new Vector3 (110, 0, 0), m.player.target.position);
		// an attacking army out of sight is not named
		Grim.transform.position = new Vector3 (300, 0, 0);
		Frames (1);
		Assert.DoesNotContain ("Grim-13", Screen ());
	}

	[Fact]
	public void GameMenuResumesSavesLeavesAndQuits ()
	{
		Map ();
		// The button array is read before the menu opens, because "Save" is also the caption of
		// the menu bar button and Click cannot tell the two apart.
		gui_button2[] b = Field<gui_button2[]> (W<gwn_menu> (50), "button");
		Open (50);
		Click ("Continue");
		Assert.False (m.window [50].gameObject.activeSelf);
		Open (50);
		Press (b [1]);
		Assert.False (m.window [50].gameObject.activeSelf);
		// The window closes at once but the save lands a few frames later: 0 straight after the
		// press, 1 after six frames.
		Assert.Equal (0, PlayerPrefs.GetInt ("save"));
		Frames (6);
		Assert.Equal (1, PlayerPrefs.GetInt ("save"));
		PlayerPrefs.DeleteKey ("save");
		Open (50);
		Click ("Save and quit");
		Assert.True (Application.quit_requested);
		// Save and quit writes the save at once, before quitting is requested, with no frames in
		// between.
		Assert.Equal (1, PlayerPrefs.GetInt ("save"));
		Application.quit_requested = false;
		// A FightInfo object is made so the test can check that leaving for the main menu destroys
		// it.
		new GameObject ("FightInfo");
		Open (50);
		// The game menu pauses the game, and leaving must set the time scale back to 1.
		Assert.Equal (0f, Time.timeScale);
		// Engine frames, not the host's: the request for the Loading scene stays to be read.
		GUI.Click (GUI.last_frame.First (d => d.text == "Main menu").rect.center);
		Engine.Frames (2);
		Assert.Equal ("Loading", Application.requested_level);
		// LoadLevel is set to -1 for the main menu; LoadLevel (6) in MapTests stores 6 for its own
		// target instead.
		Assert.Equal ((-1, 1f), (PlayerPrefs.GetInt ("LoadLevel"), Time.timeScale));
		Assert.Null (GameObject.Find ("FightInfo"));
	}

	[Fact]
	public void DifficultyWindowShowsTheLevelAndTheStoredStats ()
	{
		Map ();
		PlayerPrefs.SetInt ("stats_kils", 12);
		PlayerPrefs.SetInt ("stats_kils_weapon7", 3);
		PlayerPrefs.SetInt ("stats_deaths_weapon51", 2);
		// The 9 is stored under "stats_kills_weapon4", spelt differently from the other keys, and
		// the Sword line must still read 0, so this key is not the one read for Sword.
		PlayerPrefs.SetInt ("stats_kills_weapon4", 9);
		m.info.difficulty = 2;
		// Window 63 is opened first so that Back from the difficulty window has a window to return
		// to.
		Open (63);
		Open (54);
		string s = Screen ();
		foreach (string t in new [] { "Difficulty - Hard", "Kills - 12", "Deaths - 0", "Bow - 3", "Crossbow - 2", "Sword - 0" }) Assert.Contains (t, s);
		Assert.DoesNotContain ("Sword - 9", s);
		Assert.Same (m.info.icon_difficulty [2], Field<gui_label> (W<gwn_menu_difficulty> (54), "lab_difficulty").texture);
		Click ("Back");
		Assert.Equal (63, m.gw.window_num);
	}

	[Fact]
	public void TownMenuRecruitsFromThePoolAndHelpsWhenItIsEmpty ()
	{
		Town (8);
		Assert.Contains ("[label] Arena", Screen ());
		Click ("Recruits");
		Frames (1);
		// Recruits opens the unit window 2 with a price of 5 a soldier and the recruit flag set.
		Assert.Equal ((2, 5, true), (m.gw.window_num, m.gw.unit_price, m.gw.units_recruit));
		Assert.Contains ("Militia-North(10)", Screen ());
		Click ("Buy");
		// One recruit moves from the pool to the army: money 1000 less the price of 5 is 995, and
		// the pool's count falls from 10 to 9.
		Assert.Equal ((995, 9, 6, 7), (m.info.money, m.town.recruit.unit [0].count, m.lord.global_unit.unit [1].count, m.lord.global_unit.unit_count));
		Click ("Back");
		Frames (1);
		Click ("Mercenaries");
		Frames (1);
		// Mercenaries open the same window 2 at 50 a soldier.
		Assert.Equal ((2, 50), (m.gw.window_num, m.gw.unit_price));
		Assert.Contains ("Swordsman-North(5)", Screen ());
		Click ("Back");
		Frames (1);
		m.town.recruit.unit.Clear ();
		Click ("Recruits");
		// With the pool emptied, Recruits opens help window 12 with message 0 instead of the unit
		// window.
		Assert.Equal ((12, 0), (m.gw.window_num, m.gw.help_index));
		// waiting hides the player in the town; Back saves
		Open (8);
		Click ("Wait");
		Assert.Equal ((0, false), (m.gw.window_num, m.window [8].gameObject.activeSelf));
		Near (m.town.transform.position, m.lord.transform.position);
		// The lord's model is hidden while he waits inside the town.
		Assert.False (m.lord.GetComponentInChildren<Renderer> ().enabled);
		Open (10);
		Click ("Back");
		Frames (6);
		Assert.Equal (1, PlayerPrefs.GetInt ("save"));
		sc_global_move mv = m.lord.GetComponent<sc_global_move> ();
		// After Back the lord's map icon is set back to the first texture of the icons array.
		Assert.Same (Field<Texture2D[]> (mv, "icons") [0], Field<Renderer> (mv, "icon").material.GetTexture ("_MainTex"));
	}

	[Fact]
	public void TownMenusOpenTheirWindows ()
	{
		Town (8);
		// Each entry is the window to open, the private button field to press and the window that
		// must open.
		foreach (var (w, f, to) in new [] { (8, "button_market", 16), (8, "button_fight", 5), (8, "button_ships", 44), (8, "button_bis", 46),
			(8, "button_town", 58), (8, "button_solders", 52), (10, "button_control", 33), (10, "button_solders1", 55), (10, "button_solders", 11) }) {
			Open (w);
			Press (Field<gui_button2> (w == 8 ? W<gwn_menu_town> (8) : W<gwn_menu_st> (10), f));
			Assert.Equal (to, m.gw.window_num);
		}
		// The last press, button_solders in window 10, leaves back_level at 10 and
		// body_screen_interior at 1.
		Assert.Equal ((10, 1), (m.gw.back_level, m.gw.body_screen_interior));
		// without an arena the label stays off
		m.town.arena = 0;
		// The scene's arena object is switched off by hand along with the town's arena value.
		m.window [10].Find ("arena").gameObject.SetActive (false);
		Open (10);
		Assert.DoesNotContain ("[label] Arena", Screen ());
	}

	[Fact]
	public void OathJoinsTheTownsClanOrLeavesItWithWar ()
	{
		Town (8);
		m.lord.global_unit.clan = 2;
		Click ("Oath");
		// While the player is in clan 2, Oath only shows help message 3.
		Assert.Equal ((12, 3), (m.gw.window_num, m.gw.help_index));
		m.lord.global_unit.clan = 0;
		Open (8);
		Click ("Oath");
		Frames (1);
		// With no clan and too small an army, help 17 opens with " 10" as the number needed.
		Assert.Equal ((12, 17, " 10"), (m.gw.window_num, m.gw.help_index, m.gw.help_text_1));
		Assert.Contains ("Too few soldiers for the oath. Needed: 10", Screen ());
		m.info.difficulty = 0;
		m.info.throne = m.info.lord_support = 50;
		Open (8);
		// At difficulty 0 with throne and lord support at 50, the fight button reads "Attack".
		Assert.Equal ("Attack", Field<gui_button2> (W<gwn_menu_town> (8), "button_fight").text);
		Click ("Oath");
		Frames (1);
		// The oath can now be taken, so confirmation window 9 opens with question 1.
		Assert.Equal ((9, 1), (m.gw.window_num, m.gw.help_index));
		PlayerPrefs.SetInt ("lord_throne1", 1);
		Click ("OK");
		Frames (1);
		// After OK the player is in clan 1 and the throne, lord support, apply flag and the
		// "lord_throne1" key are all cleared.
		Assert.Equal ((8, 1, 0, 0, false, false), (m.gw.window_num, m.lord.global_unit.clan, m.info.throne, m.info.lord_support, m.gw.apply, PlayerPrefs.HasKey ("lord_throne1")));
		Assert.InRange (m.info.clan [0].respect [1], 15, 24);
		Assert.Contains (m.lord.global_unit, m.info.clan [1].global_unit);
		Frames (1);
		// As a member of the town's clan, the fight button reads "Army" instead of "Attack".
		Assert.Equal ("Army", Field<gui_button2> (W<gwn_menu_town> (8), "button_fight").text);
		Click ("Oath");
		Frames (1);
		Assert.Equal ((9, 2), (m.gw.window_num, m.gw.help_index));
		Click ("OK");
		Frames (1);
		// Leaving takes the player back to clan 0 as its king, with both clans at -1 toward each
		// other and war reason 11.
		Assert.Equal ((0, 1, -1, -1, 11), (m.lord.global_unit.clan, m.lord.global_unit.king, m.info.clan [0].respect [1], m.info.clan [1].respect [0], m.gw.war_reason));
	}

	[Fact]
	public void ArmyListsDrawTheArmiesAndReportTheChosenOne ()
	{
		Map ();
		Open (56);
		string s = Screen ();
		foreach (string t in new [] { "Total(32)", "Player(6)", "Your army", "Militia-North(5)", "Sven(26)", "Jarl Sven", "Total (44)", "Knight-South(1)", "Grim(13)" })
			Assert.Contains (t, s);
		Click ("Sven(26)");
		// Clicking Sven's row in the list selects row 1 on side 0.
		Assert.Equal ((1, true), (m.gw.list_index_0, m.gw.select_list_0));
		// with the local hub set as well, only it hears the click
		gui_units_info a = m.window [56].GetComponentInChildren<gui_units_info> ();
		windows hub = new GameObject ("hub").AddComponent<windows> ();
		Scenes.Set (a, "script_windows", hub);
		Click ("Player(6)");
		// The row click sets the local hub's list_index and select_list and the list's own
		// select_num, while the global list_index_0 keeps its earlier 1.
		Assert.Equal ((0, true, 0, 1), (hub.list_index, hub.select_list, a.select_num, m.gw.list_index_0));
		// gui_units2: a badge on a stack past its experience that has a next soldier
		int Badges () => GUI.last_frame.Count (d => d.kind == "texture");
		// The recruit pool gains one badge when its first stack's experience is raised, while the
		// mercenary pool gains none.
		foreach (var (pool, badge) in new [] { (m.town.recruit, 1), (m.town.mercenary, 0) }) {
			m.gw.global_unit = pool;
			Open (2);
			// The badge count is taken before the experience changes, so only the difference is
			// checked.
			int n = Badges ();
			pool.unit [0].experience = 1;
			Frames (1);
			Assert.Equal (n + badge, Badges ());
		}
	}
}
