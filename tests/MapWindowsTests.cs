/*
 * Opens single map windows through the hub and checks what they draw and change: banners, castle
 * lists, standings, the inventory, ruler buttons, the level window and mail. Open reloads the map
 * scene and activates a window in one call; tests that set state before a window opens load the
 * scene and activate the window themselves. Results are read from m.info, from PlayerPrefs keys
 * and from the text of the last drawn frame. HelpSimple checks both that the simple help panel is
 * visible and which message it shows.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The map's windows, opened through global_windows.ActivateWindow in the map scene.
public class MapWindowsTests : SceneTest
{
	static MapScene M => Scenes.map;
	static void Open (int n) { Load ("map"); M.gw.ActivateWindow (true, n); Frames (1); }
	static bool Shown (int n) => M.window [n].gameObject.activeSelf;
	static bool HelpSimple (int i) => Field<Transform> (M.gw, "help_simple").gameObject.activeSelf && M.gw.help_simple_index == i;

	[Fact]
	public void Flags_buy_with_money_use_an_owned_banner_and_show_its_spirit ()
	{
		Open (40);
		Assert.Contains ("[button] Default @", Screen ());
		// Selecting the 2000 banner and buying with 1000 money is refused with simple help 0, and
		// the money stays at 1000.
		Click ("2000");
		Click ("Buy");
		Assert.True (HelpSimple (0));
		Assert.Equal (1000, M.info.money);
		Assert.Contains ("+20 to fighting spirit", Screen ());
		Assert.DoesNotContain ("[button] Use", Screen ());
		Click ("300");
		Click ("Buy");
		// The 300 banner is affordable: money falls from 1000 to 700 and "flag1" is stored as
		// bought.
		Assert.Equal (700, M.info.money);
		Assert.Equal (1, PlayerPrefs.GetInt ("flag1"));
		Assert.Contains ("[button] Bought", Screen ());
		Assert.DoesNotContain ("[button] Buy", Screen ());
		// The banner gets a fresh texture so that Assert.Same can show that the lord's flag
		// renderer uses this very image.
		M.info.flag [1].image = new Texture2D (1, 1);
		Click ("Use");
		Assert.Equal (1, M.lord.global_unit.flag);
		Assert.Equal (1, PlayerPrefs.GetInt ("flag"));
		Assert.Same (M.info.flag [1].image, Field<Renderer> (M.lord, "flag").material.mainTexture);
		Assert.Contains ("[button] In use", Screen ());
		Assert.Contains ("+5 to fighting spirit", Screen ());
	}

	[Fact]
	public void Gocastle_lists_own_castles_or_hostile_ones_and_sends_the_lord ()
	{
		Load ("map");
		// In clan 1 the player's own castles are listed; Sven is the lord who will be sent.
		M.lord.NewClan (1);
		M.gw.global_unit_1 = M.lord2;
		M.info.clan [3].building.Add (new ClassBuilding { point = M.town.transform });
		M.gw.ActivateWindow (true, 68);
		Frames (1);
		Assert.Contains ("Castles of your clan", Screen ());
		Assert.DoesNotContain ("South 1", Screen ());
		float d = Vector3.Distance (M.lord2.transform.position, M.town.transform.position);
		Click ("North 1");
		Click ("Go");
		Assert.False (Shown (68));
		Frames (20);
		// Within 20 frames Sven must come more than 3 units closer to the town than he was when Go
		// was clicked.
		Assert.True (Vector3.Distance (M.lord2.transform.position, M.town.transform.position) < d - 3);
		M.window [68].GetComponent<gwn_gocastle> ().attack = true;
		M.gw.ActivateWindow (true, 68);
		Frames (1);
		string s = Screen ();
		// With attack on, the window lists enemy castles instead, and the robbers are not among
		// them.
		Assert.Contains ("Enemy castles", s);
		Assert.Contains ("[button] South 1", s);
		Assert.DoesNotContain ("North 1", s);
		Assert.DoesNotContain ("Robbers", s);
	}

	[Fact]
	public void Info_shows_the_five_standings_of_1000 ()
	{
		Load ("map");
		M.info.fame = 250;
		M.info.lord_support = 40;
		M.gw.ActivateWindow (true, 41);
		Frames (1);
		Assert.Contains ("[label] 250/1000", Screen ());
		Assert.Contains ("[label] Lord support", Screen ());
		gui_bar bar = Field<gui_bar[]> (M.window [41].GetComponent<gwn_info> (), "bar") [4];
		// Lord support is the fifth bar: 40 of a maximum of 1000.
		Assert.Equal ((40f, 1000f), (bar.count_1, bar.count_0));
		Click ("Back");
		Assert.False (Shown (41));
	}

	[Fact]
	public void Inventory_equips_by_type_swaps_and_Back_saves_the_squad_and_soldiers ()
	{
		Load ("map");
		ClassGlobalUnit hero = M.info.clan [0].units [0];
		Click ("Inventory");
		Frames (1);
		Click ("Bow");
		Assert.Contains ("Damage - 14.       Range - 60 m.        Quick reload", Screen ());
		Click ("Put on");
		// The bow goes to slot 4 with value 7, and the inventory keeps only item 10.
		Assert.Equal (7, hero.armor [4].value [0]);
		Assert.Equal (new List<int> { 10 }, M.info.inventory);
		M.info.inventory.Add (5);
		Frames (1);
		Click ("Axe");
		Click ("Put on");
		Assert.Equal (5, hero.armor [5].value [0]);
		// Putting on the axe in slot 5 swaps it with what was there, so item 4 joins the inventory
		// beside 10.
		Assert.Equal (new List<int> { 10, 4 }, M.info.inventory);
		hero.armor [6].value [0] = 9;
		M.info.global_unit [0].unit [1].count = 9;
		Click ("Back");
		// Five frames let Back finish saving, which then shows in the squad, the army size and the
		// "save" key.
		Frames (5);
		Assert.False (Shown (15));
		Assert.Equal (2, M.info.global_unit [0].squad);
		Assert.Equal (10, M.lord.global_unit.unit_count);
		Assert.Equal (1, PlayerPrefs.GetInt ("save"));
	}

	[Fact]
	public void Inventory_confirms_a_potion_and_a_full_inventory_keeps_the_item_on ()
	{
		Load ("map");
		ClassGlobalUnit hero = M.info.clan [0].units [0];
		Click ("Inventory");
		Frames (1);
		Click ("Potion");
		Assert.Contains ("Heals  50 % the hero", Screen ());
		Click ("Put on");
		Assert.True (Shown (9));
		// A potion asks for confirmation in window 9 with outcome 2 and back_level 15, so OK
		// returns to the inventory.
		Assert.Equal ((2, 15), (M.gw.apply_index, M.gw.back_level));
		Frames (1);
		Click ("OK");
		Assert.True (Shown (15));
		Assert.Equal (new List<int> { 7 }, M.info.inventory);
		M.info.max_inventory = 1;
		Click ("slot 5");
		Assert.Contains ("Damage - 20", Screen ());
		Click ("Take off");
		// With max_inventory at 1 the inventory is full, so Take off shows simple help 2 and slot
		// 5 keeps item 4.
		Assert.True (HelpSimple (2));
		Assert.Equal (4, hero.armor [5].value [0]);
		M.info.max_inventory = 12;
		Click ("Take off");
		Assert.Equal (0, hero.armor [5].value [0]);
		// With room again, slot 5 is emptied and item 4 goes back to the inventory.
		Assert.Equal (new List<int> { 7, 4 }, M.info.inventory);
	}

	[Fact]
	public void King_gets_ruler_buttons_and_declares_war_and_peace_through_window_31 ()
	{
		Load ("map");
		M.info.global_unit [0].king = 1;
		M.gw.ActivateWindow (true, 29);
		Frames (1);
		string s = Screen ();
		// A king (king 1) gets five ruler buttons and neither the throne claim nor Resign.
		foreach (string b in new [] { "Army", "War", "Peace", "Abdicate", "Diplomacy" }) Assert.Contains ("[button] " + b + " @", s);
		Assert.DoesNotContain ("Claim the throne", s);
		Assert.DoesNotContain ("Resign", s);
		Click ("War");
		Frames (1);
		Assert.True (M.window [31].GetComponent<gwn_war_peace> ().war);
		Assert.Contains ("[button] Northern kingdom", Screen ());
		// The war list names the Northern kingdom and leaves out the robbers.
		Assert.DoesNotContain ("Robbers", Screen ());
		Click ("Southern kingdom");
		Click ("War");
		// Declaring war sets respect to -1 both ways between clans 0 and 2 and returns to window
		// 29.
		Assert.Equal ((-1, -1), (M.info.clan [0].respect [2], M.info.clan [2].respect [0]));
		Assert.True (Shown (29));
		Frames (1);
		Click ("Peace");
		Frames (1);
		// The peace list names only clans at war, so the Northern kingdom is missing.
		Assert.DoesNotContain ("Northern kingdom", Screen ());
		Click ("Southern kingdom");
		Click ("Peace");
		Assert.Equal ((0, 0), (M.info.clan [0].respect [2], M.info.clan [2].respect [0]));
	}

	[Fact]
	public void Crown_checks_fame_respect_and_throne_then_asks_and_crowns ()
	{
		Open (29);
		// Window 29 does not open for a player who is neither king nor warlord.
		Assert.False (Shown (29));
		M.info.global_unit [0].king = 2;
		M.gw.ActivateWindow (true, 29);
		Frames (1);
		Assert.DoesNotContain ("[button] War", Screen ());
		Assert.Contains ("[button] Resign", Screen ());
		var steps = new (System.Action, string)[] { (() => { }, "Not enough fame. Needed: 500"), (() => M.info.fame = 500, "Not enough respect. Needed: 300"),
			(() => M.info.respect = 300, "Not enough throne support. Needed: 10"), (() => M.info.throne = 10, "Claim the throne?") };
		foreach (var (set, text) in steps) {
			set ();
			M.gw.ActivateWindow (true, 29);
			Frames (1);
			Click ("Claim the throne");
			Frames (1);
			Assert.Contains (text, Screen ());
		}
		Assert.True (Shown (9));
		Click ("OK");
		Frames (2);
		Assert.Equal (1, M.lord.global_unit.king);
		Assert.Contains ("You are the king now!", Screen ());
	}

	[Fact]
	public void Level_spends_points_one_a_click_and_saves_the_score ()
	{
		Load ("map");
		M.info.AddLevel ();
		M.gw.ActivateWindow (true, 24);
		Frames (1);
		AudioSource sound = M.window [24].GetComponent<AudioSource> ();
		Assert.True (sound.isPlaying);
		// Opening the window after AddLevel starts its sound and clears the add_level flag.
		Assert.False (M.info.add_level);
		ClassGlobalUnit hero = M.info.clan [0].units [0];
		Assert.Contains ("5-points", Screen ());
		Click ("Health");
		Click ("Leadership");
		// Each click spends one of the 5 points, leaving 3, which Back stores under "score".
		Assert.Equal ((510, 11), (hero.health, hero.lider));
		Frames (1);
		Assert.Contains ("3-points", Screen ());
		Click ("Back");
		Assert.Equal (3, PlayerPrefs.GetInt ("score"));
		Assert.False (Shown (24));
	}

	[Fact]
	public void Level_buttons_stop_at_the_cap_and_without_points_and_the_sound_plays_once ()
	{
		Load ("map");
		ClassGlobalUnit hero = M.info.clan [0].units [0];
		hero.power = 99;
		M.gw.ActivateWindow (true, 24);
		Frames (1);
		AudioSource sound = M.window [24].GetComponent<AudioSource> ();
		Assert.False (sound.isPlaying);
		gui_button2[] plus = Field<gui_button2[]> (M.window [24].GetComponent<gwn_level> (), "button_plus");
		Click ("Strength");
		Assert.Equal (100, hero.power);
		Frames (1);
		// Strength stops at 100: its button turns off while the others stay on.
		Assert.False (plus [1].enabled);
		Assert.True (plus [0].enabled);
		M.window [24].GetComponent<gwn_level> ().score = 0;
		Frames (1);
		// With no points left every button is off.
		Assert.All (plus, p => Assert.False (p.enabled));
	}

	[Fact]
	public void Mail_shows_clan_text_and_name_with_colour_tags_and_a_plain_shadow ()
	{
		Load ("map");
		M.gw.mail_index = 3;
		M.gw.ActivateWindow (true, 42);
		Frames (1);
		Assert.Contains ("<color=blue>Northern kingdom</color> is beaten, lord <color=green>Sven</color>", Screen ());
		// The shadow label repeats the text without the colour tags.
		Assert.Contains ("[label] Northern kingdom is beaten, lord Sven @", Screen ());
		Click ("Back");
		Assert.False (Shown (42));
	}
}
