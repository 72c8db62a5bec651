/*
 * Runs the battle scene, started from the map or loaded directly, and checks how armies are sized
 * and placed, how losses and booty reach the armies, and how windows 26 and 27, the squad menu and
 * the siege engines behave. Until runs one frame at a time until a condition holds and fails the
 * test past a frame limit, so every wait is bounded. Army builds a map army from (clan, type,
 * count) triples, and Kept puts two such armies on a FightInfo object kept across scene loads, so
 * a directly loaded fight fights them. FightMap reaches the battle through the map's meeting
 * dialogue.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : SceneTest
{
	static sc_fight F => One<sc_fight> ();
	static List<Transform> Team (int t) => One<sc_game> ().team_units [t]._transform;
	static bool Open (int n) => One<windows> ().window [n].gameObject.activeSelf;
	static Transform Siege (string name) => GameObject.Find ("Fight").transform.Find (name);
	/// <summary>
	/// The condition is checked before each frame, so one already true costs no frame; n counts the
	/// frames run, and the assertion fails once it reaches max.
	/// </summary>
	static void Until (System.Func<bool> done, int max = 5000) { for (int n = 0; !done (); n++) { Assert.True (n < max); Frames (1); } }
	static sc_man_new Man (Transform t) => t.GetComponent<sc_man_new> ();
	static ClassGlobalMapUnit Army (int index, params (int clan, int type, int count)[] u) =>
		new ClassGlobalMapUnit { index = index, unit = u.Select (s => new ClassGlobalTypeUnit { clan = s.clan, type = s.type, count = s.count }).ToList () };
	// the FightInfo of the two armies that a scene before kept
	static sc_fight_info Kept (ClassGlobalMapUnit army_0, ClassGlobalMapUnit army_1)
	{
		GameObject g = new GameObject ("FightInfo");
		Object.DontDestroyOnLoad (g);
		sc_fight_info fi = g.AddComponent<sc_fight_info> ();
		fi.booty = new ClassBooty ();
		fi.info = new ClassFIInfo { player_count = 1 };
		fi.team_set = new List<ClassFightTeam> { new ClassFightTeam (), new ClassFightTeam () };
		fi.FU_0.Add (army_0);
		fi.FU_1.Add (army_1);
		return fi;
	}

	// The battle from the map: the player meets Sven (or the town), attacks and fights.
	static void FightMap (bool town = false)
	{
		Load ("map");
		Meet (town ? Scenes.map.town : Scenes.map.lord2);
		Click (town ? "Attack" : "Let us fight");
		Frames (1);
		Click ("Fight");
	}

	[Fact]
	public void Fight_on_the_map_hands_both_armies_and_a_towns_gate_over_to_the_battle ()
	{
		// battle distance 1 takes its spawn corners from the combinations below fight_far_commbin
		PlayerPrefs.SetInt ("fight_dis", 1);
		FightMap ();
		MapScene m = Scenes.map;
		sc_fight_info fi = One<sc_fight_info> ();
		Assert.Equal (("fight", 0, 0), (Scenes.current, fi.gate, fi.team));
		// Assert.Same: the battle works on the lords' own army objects, so its losses change the
		// map armies directly.
		Assert.Same (m.lord.global_unit, fi.FU_0 [0]);
		Assert.Same (m.lord2.global_unit, fi.FU_1 [0]);
		Frames (1);
		Assert.Same (fi.FU_1, One<windows> ().global_unit_1);
		// in the open nobody has a ram or a tower
		Assert.All (fi.team_set, t => Assert.Equal ((0, 0), (t.siege_ram, t.siege_tower)));
		Until (() => F.friend_point != null);
		Assert.Contains (F.friend_point.name, new [] { "spawn 0", "spawn 1" });
		Until (() => F.FU.Count == 0);
		Assert.False (Siege ("ram").gameObject.activeSelf);
		// a town's army defends behind the gate
		FightMap (true);
		fi = One<sc_fight_info> ();
		// At the town the defender's side is chosen, gate 1 and team 1, and the gate starts at
		// 2000 health.
		Assert.Equal (("Town", 1, 1, 2000), (fi.FU_1 [0].name, fi.gate, fi.team, One<sc_gate> ().health));
	}

	[Fact]
	public void Test_launch_lines_both_sides_up_facing_each_other_and_fights_to_the_result_window ()
	{
		Load ("fight");
		Frames (48);
		Assert.Empty (F.FU);
		Frames (4);
		// 20 of 100 against 20, split by size: 16 and 4; the queue loads (bar and label) before anyone enters
		Assert.Equal ((16, 4, 20), (F.unit_0_scale, F.unit_1_scale, F.FU.Count));
		Assert.Contains ("Loading resources", Screen ());
		Assert.True (One<sc_input> ().bar_tarhsform.gameObject.activeSelf);
		// Loading holds the queue back: nobody of team 0 enters until load_recources drops, and
		// four arrive within the 8 frames after.
		Until (() => !F.load_recources);
		Assert.Empty (Team (0));
		Frames (8);
		Assert.Equal (4, Team (0).Count);
		Until (() => F.FU.Count == 0);
		Assert.Equal ((16, 4), (Team (0).Count, Team (1).Count));
		// The squads are square: 16 men stand 4 by 4 and 4 men stand 2 by 2.
		Assert.Equal ((4, 4, 2, 2), (F.fight_sit [0].squad_width, F.fight_sit [0].squad_height, F.fight_sit [1].squad_width, F.fight_sit [1].squad_height));
		// The sides face each other across z = 0: the spawn points are turned 0 and 180 degrees,
		// team 0 stands between z -16 and -6 and team 1 between 6 and 16.
		Assert.Equal (0, F.friend_point.eulerAngles.y, 1);
		Assert.Equal (180, F.enemy_point.eulerAngles.y, 1);
		Assert.All (Team (0), t => Assert.InRange (t.position.z, -16, -6));
		Assert.All (Team (1), t => Assert.InRange (t.position.z, 6, 16));
		Until (() => F.restart);
		Assert.True (F.winner);
		Assert.Equal (4, F.unit_loss.unit_1.Count);
		Assert.All (Team (0), t => Assert.True (Man (t).IsInvoking ("Cheer")));
		// The result window opens between 480 and 520 frames after the end; without map armies,
		// the caption that is clicked elsewhere to fight again is absent.
		Frames (480);
		Assert.False (Open (26));
		Frames (40);
		Assert.True (Open (26));
		string s = Screen ();
		Assert.Contains ("Победа!", s);
		Assert.Contains ("Лучник-North(4)", s);
		Assert.Contains ("Потери врага (4)", s);
		Assert.DoesNotContain ("В бой", s);
	}

	[Fact]
	public void Army_size_comes_from_fight_scale_and_the_armies_with_catapults_per_ten_soldiers ()
	{
		PlayerPrefs.SetInt ("fight_scale", 1000);
		Load ("fight");
		Assert.Equal (300, F.fight_scale);
		PlayerPrefs.SetInt ("fight_scale", 60);
		FightMap ();
		Until (() => F.FU.Count > 0);
		// 6 against 26: the fifth rule gives 12/48, the enemy's size 26, so ours may take 34 but has 6
		Assert.Equal ((34, 26, 6, 26), (F.unit_0_scale, F.unit_1_scale, F.fight_sit [0].count_max, F.fight_sit [1].count_max));
		// 3 and 2 catapults by soldiers, one by the siege weapons; team 0's only with "catapults_active"
		Assert.Equal (new [] { 1 }, F.FU.Where (u => u.catapult).Select (u => u.team));
		Until (() => F.FU.Count == 0);
		// Once all have entered, the only catapult belongs to team 1.
		Assert.Equal (1, Object.FindObjectOfType<sc_catapult> ().GetComponent<sc_siege> ().team);
	}

	[Fact]
	public void Enemy_waits_fight_time_deaths_are_counted_keys_kill_and_spawn_and_EndFight_opens_the_result ()
	{
		Load ("fight");
		// This is set before any frame runs, so the enemy holds back: team 1 is still empty 25
		// frames after team 0 is complete.
		F.fight_time = 30;
		Until (() => Team (0).Count == 16);
		Frames (25);
		Assert.Empty (Team (1));
		Assert.Contains ("Бой скоро начнётся", Screen ());
		Until (() => F.FU.Count == 0, 60);
		ClassFU hero = Man (Team (0) [0]).fight_unit, enemy = Man (Team (1) [0]).fight_unit;
		Assert.True (hero.player);
		Man (Team (1) [0]).Damage (10000, Vector3.zero, 0, Man (Team (0) [1]), 5);
		Man (Team (0) [0]).Damage (10000, Vector3.zero, 0, null, 0);
		// DeathUnit is called by hand after the hero's Damage; the counts show one loss per side,
		// the enemy army's count at 9 and the hero's at 10.
		F.DeathUnit (hero);
		Assert.Equal ((1, 1, 9, 10), (F.unit_loss.unit_0.Count, F.unit_loss.unit_1.Count, enemy.global_unit.count, hero.global_unit.count));
		// The 5 given as Damage's last argument shows up as experience on the global unit of team
		// 0's first man.
		Assert.Equal (5, Man (Team (0) [0]).fight_unit.global_unit.experience);
		// After Y team 0 has 5 men, after U team 1 has 1, and P brings them to 6 and 2; each key
		// acts within one frame.
		Input.PressKey (KeyCode.Y);
		Frames (1);
		Assert.Equal (5, Team (0).Count);
		Input.PressKey (KeyCode.U);
		Frames (1);
		Assert.Single (Team (1));
		Input.PressKey (KeyCode.P);
		Frames (1);
		Assert.Equal ((6, 2), (Team (0).Count, Team (1).Count));
		F.EndFight ();
		Assert.True (Open (26));
		Assert.False (F.winner);
	}

	[Fact]
	public void Lost_battle_with_the_map_armies_takes_the_losses_off_the_armies_and_the_window_lists_them ()
	{
		FightMap ();
		sc_fight_info fi = One<sc_fight_info> ();
		Until (() => Open (26));
		Frames (1);
		Assert.Equal ((false, 6, 26), (F.winner, F.unit_start_count_0, F.unit_start_count_1));
		// the hero falls once and stays; three of five militia fell
		Assert.Equal (new [] { 1, 2 }, fi.FU_0 [0].unit.Select (u => u.count));
		Assert.Equal (3, F.unit_count_0);
		string s = Screen ();
		foreach (string t in new [] { "Поражение", "Ваши потери (4)", "Ополченец-North(3)", "Герой-Free(1)", "Потери врага (0)" }) Assert.Contains (t, s);
		// spirit (0 - 4*1.5)*2, stamina 0 kills * 5
		Assert.Equal ((-12, 0), (fi.info.spirit, fi.info.stamina));
		// The first click opens window 27, where the same caption starts the battle again.
		Click ("В бой");
		Assert.True (Open (27));
		// fighting again clears every man, the fallen hero too
		Frames (1);
		Click ("В бой");
		Assert.Empty (Object.FindObjectsOfType<sc_man> ());
	}

	[Fact]
	public void Fallen_hero_leaves_the_battle_wounded_and_falls_again_in_the_next ()
	{
		FightMap ();
		Until (() => Open (26));
		Frames (1);
		Assert.True (One<sc_player> ().script_man.health <= 0);
		Click ("Выход");
		// Leaving for the map saves health 1, and the next map battle starts the hero at that 1
		// and is lost again.
		Assert.Equal (("map", 1), (Scenes.current, PlayerPrefs.GetInt ("health")));
		FightMap ();
		Until (() => One<sc_player> ().script_man);
		Assert.Equal (1, One<sc_player> ().script_man.health);
		Until (() => Open (26));
		Assert.False (F.winner);
	}

	[Fact]
	public void Won_battle_over_a_whole_army_gives_booty_and_exit_saves_the_armies_and_loads_the_map ()
	{
		// Squad 0 is the hero and five of clan 1, type 2; squad 3 is two of clan 3, type 1.
		sc_fight_info fi = Kept (Army (0, (0, 0, 1), (1, 2, 5)), Army (3, (3, 1, 2)));
		Load ("fight");
		Until (() => Team (1).Count == 2);
		Input.PressKey (KeyCode.U);
		Frames (1);
		Input.PressKey (KeyCode.U);
		Until (() => Open (26));
		Frames (1);
		Assert.True (F.winner);
		Assert.Empty (fi.FU_1 [0].unit);
		Click ("Выход");
		Assert.True (fi.booty.active);
		// the wiped squad 3 names squad 0 of the other side
		Assert.Equal ((0, 0), (PlayerPrefs.GetInt ("start_loss3", -1), PlayerPrefs.GetInt ("LoadLevel", -1)));
		Assert.Contains ("\"unit\":[]", PlayerPrefs.GetString ("global_unit3"));
		Assert.Equal ("map", Scenes.current);
	}

	[Fact]
	public void Armies_window_shows_both_rosters_and_fight_starts_the_battle_again ()
	{
		FightMap ();
		Until (() => Team (1).Count == 16 && F.FU.Count == 0);
		F.EndFight ();
		Frames (1);
		Click ("В бой");
		Frames (1);
		string s = Screen ();
		// The armies window lists each army with its total and each unit type with its count.
		foreach (string t in new [] { "Player(6)", "Ополченец-North(5)", "Sven(26)", "Мечник-North(15)" }) Assert.Contains (t, s);
		Click ("В бой");
		Assert.False (Open (27));
		// Starting again closes window 27, sets time back to normal speed and clears team 0, then
		// redeploys within 200 frames.
		Assert.Equal (1, Time.timeScale);
		Assert.Empty (Team (0));
		Until (() => Team (1).Count == 16 && F.FU.Count == 0, 200);
		Assert.Equal (4, Team (0).Count);
		// the last battle's catapult went with its units: one left, on the list as the scene's engines
		Frames (1);
		List<Transform> siege = One<sc_game> ().team_siege [1]._transform;
		Assert.Single (Object.FindObjectsOfType<sc_catapult> ());
		Assert.Equal (1, siege.Count (t => t && t.GetComponent<sc_catapult> ()));
		Assert.All (siege, t => Assert.True (t));
		F.EndFight ();
		Frames (1);
		Click ("В бой");
		Frames (1);
		Click ("Выход");
		Assert.Equal ("map", Scenes.current);
		Assert.True (PlayerPrefs.HasKey ("global_unit1"));
	}

	[Fact]
	public void Squad_menu_buttons_are_radio_groups_that_command_squads_and_catapults ()
	{
		PlayerPrefs.SetInt ("fight_scale", 60);
		PlayerPrefs.SetInt ("catapults_active", 1);
		FightMap ();
		// With fight_scale 60 and catapults_active set, both sides get a catapult; the test takes
		// team 0's.
		Until (() => Object.FindObjectsOfType<sc_catapult> ().Length == 2);
		sc_catapult cat = Object.FindObjectsOfType<sc_catapult> ().Single (c => c.GetComponent<sc_siege> ().team == 0);
		sc_squard_menu menu = Field<Transform> (One<sc_squad_controll> (), "menu").GetComponent<sc_squard_menu> ();
		sc_squad[] squad = Field<sc_squad[]> (menu, "squad_ob");
		// Gives the held-down state of each button in the named button array of the menu, so each
		// group can be checked as a radio group.
		bool[] Pressed (string f) => Field<gui_button_active[]> (menu, f).Select (b => b.pressed).ToArray ();
		// the canvas button opens the menu and hides the input and itself
		Transform input = One<sc_input> ().transform, but = GameObject.Find ("Squads").transform;
		Click ("Squads");
		Assert.Equal ((true, false, false), (menu.gameObject.activeSelf, input.gameObject.activeSelf, but.gameObject.activeSelf));
		Click ("All");
		Click ("Hold");
		Assert.Equal ((true, 0), (squad [0].activate, squad [0].command));
		Assert.Equal (new [] { true, false }, Pressed ("but_command"));
		Transform man = Team (0) [1];
		Vector3 p = man.position;
		Frames (20);
		// Hold keeps this man on the spot for 20 frames; after Charge he has moved within 5.
		Assert.True (p == man.position);
		Click ("Archers");
		// Choosing Archers releases all three squad buttons, and Wedge then presses the middle
		// one.
		Assert.Equal (new [] { false, false, false }, Pressed ("but_squad"));
		Click ("Wedge");
		Assert.Equal ((2, 1, true), (squad [2].solders, squad [2].squad, squad [2].activate));
		Assert.Equal (new [] { false, true, false }, Pressed ("but_squad"));
		Click ("All");
		Click ("Charge");
		Assert.Equal ((false, 2, 1), (squad [2].activate, squad [0].squad, squad [0].command));
		Frames (5);
		Assert.False (p == man.position);
		Click ("Cease");
		// Cease and Shoot switch the catapult's other_doing; At engines sets target_type 1 and
		// presses the second target button.
		Assert.True (cat.other_doing);
		Click ("Shoot");
		Assert.False (cat.other_doing);
		Click ("At engines");
		Assert.Equal (1, cat.target_type);
		Assert.Equal (new [] { false, true }, Pressed ("but_cat_tar"));
		Click ("Close");
		Assert.Equal ((false, true, true), (menu.gameObject.activeSelf, input.gameObject.activeSelf, but.gameObject.activeSelf));
	}

	[Fact]
	public void Each_bot_follows_the_active_squad_of_its_soldiers_or_else_the_squad_for_all ()
	{
		// the hero, three swordsmen (spears) and three archers (bows) against two
		Kept (Army (0, (0, 0, 1), (1, 1, 3), (1, 3, 3)), Army (3, (3, 1, 2)));
		Load ("fight");
		Until (() => Team (1).Count == 2);
		Transform[] sword = Team (0).Where (t => t.name == "Olaf").ToArray (), bow = Team (0).Where (t => t.name == "Knut").ToArray ();
		Click ("Squads");
		Click ("All");
		Click ("Hold");
		Click ("Archers");
		Click ("Charge");
		Vector3[] p = sword.Concat (bow).Select (t => t.position).ToArray ();
		Frames (20);
		// The archers' Charge overrides All's Hold for those three only: the swordsmen stay put
		// and the archers move.
		Assert.Equal (new [] { true, true, true, false, false, false }, sword.Concat (bow).Select ((t, i) => t.position == p [i]));
	}

	[Fact]
	public void Attacker_at_a_town_takes_the_ram_from_his_stock_it_strikes_the_gate_backs_away_when_it_falls_and_Restart_puts_it_back ()
	{
		PlayerPrefs.SetInt ("rams_active", 1);
		PlayerPrefs.SetInt ("towers_active", 1);
		FightMap (true);
		sc_fight_info fi = One<sc_fight_info> ();
		sc_gate gate = One<sc_gate> ();
		Transform ram = Siege ("ram");
		Until (() => ram.gameObject.activeSelf);
		// the town defends; the ram and one tower from the player's stock, both ships; the second tower and ram2 stay out
		Assert.Equal ((1, 0), (F.tactic_team, ram.GetComponent<sc_siege> ().team));
		Assert.Equal ((0, 0), (fi.team_set [0].siege_ram, fi.team_set [0].siege_tower));
		Assert.Equal (new [] { true, true, false, false, true, true }, new [] { "ram", "tower 1", "tower 2", "ram2", "ship 0", "ship 1" }.Select (n => Siege (n).gameObject.activeSelf));
		// Kinematic marks the ram as parked at the gate, 5 to 6 units in front of it along z.
		Until (() => ram.GetComponent<Rigidbody> ().isKinematic);
		Assert.InRange (gate.transform.position.z - ram.position.z, 5, 6);
		Assert.False (Siege ("ship 0").GetComponent<sc_siege_tower> ().open_platform);
		Frames (260);
		// 260 frames take the gate from 2000 to between 1801 and 1900, the same drop as one Shoot
		// in the next test.
		Assert.InRange (gate.health, 1801, 1900);
		ram.GetComponent<sc_siege> ().health = 0;
		Frames (1);
		Assert.False (ram.gameObject.activeSelf);
		ram.GetComponent<sc_wall_crusher2> ().Restart ();
		Assert.True (new Vector3 (60, 0, -30) == ram.position);
		gate.health = 1;
		Until (() => !gate);
		Frames (150);
		Vector3 p = ram.position;
		// With the gate gone, the ram backs off to z between -17 and -15, turns, and then stands
		// still.
		Assert.InRange (p.z, -17, -15);
		Assert.True (ram.eulerAngles.y > 1);
		Frames (20);
		Assert.True (p == ram.position);
	}

	[Fact]
	public void Animated_ram_strikes_only_on_the_animators_Shoot ()
	{
		Load ("fight");
		sc_gate gate = One<sc_gate> ();
		Transform ram = Siege ("ram2");
		Until (() => ram.gameObject.activeSelf && ram.GetComponent<Rigidbody> ().isKinematic);
		// Parked, the animated ram holds animator state doing = 2 but deals no damage in 300
		// frames; only a call to Shoot lowers the gate.
		Assert.Equal (2, ram.GetComponentInChildren<Animator> ().GetInteger ("doing"));
		Frames (300);
		Assert.Equal (2000, gate.health);
		Engine.Call (ram.GetComponentInChildren<sc_wc_animator> (), "Shoot");
		Assert.InRange (gate.health, 1801, 1900);
	}
}
