/*
 * Plays the arena scene through its menus by caption and checks the money, the saved prefs and the
 * fighters it spawns. Go clicks a caption and runs one frame, and Open loads the scene and walks
 * through Arena to a submenu. Fighters searches all sc_man_new but the player on each call, so a
 * fallen or departed fighter drops out of the list. The money checks assume a purse of 1000, so a
 * 100 stake leaves 900.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The arena. Its door opens win_fight (13); win_fight_units (14), win_bet (15), sc_underground.
public class ArenaTests : SceneTest
{
	static void Go (string caption) { Click (caption); Frames (1); }
	static sc_info Info => One<sc_info> ();
	static win_fight_units Units => One<win_fight_units> ();
	// the arena's fighters (team 0 first), without the player
	static sc_man_new[] Fighters () => UnityEngine.Object.FindObjectsOfType<sc_man_new> ().Where (m => !m.GetComponent<sc_man> ().player).OrderBy (m => m.team).ToArray ();
	static void Open (string menu) { Load ("arena"); Frames (2); Go ("Arena"); Go (menu); }

	[Fact]
	public void BetFromTheArenaMenuIsSettledWhenTheDuelEnds ()
	{
		Open ("Bets");
		// back the one who outlasts the other: a bot strikes 10 + power once a second
		ClassGlobalUnit[] two = Units.units;
		// A bot kills its foe in foe.health / (10 + own power) seconds, so the larger health * (10
		// + power) wins: 80 health at power 10 scores 1600 and outlasts 100 at power 5, which
		// scores 1500.
		ClassGlobalUnit backed = two.OrderBy (u => u.health * (10 + u.power)).Last ();
		Go (backed.name);
		Go ("OK");
		Assert.Contains ("[label] Bet: 10", Screen ());
		Go ("100");
		Click ("OK");
		Assert.Equal (900, PlayerPrefs.GetInt ("money"));
		Assert.Equal (two.Select (u => u.name), Fighters ().Select (f => f.name));
		for (int i = 0; i < 3000 && Fighters ().Length == 2; i++) Frames (1);
		Frames (1);
		Assert.Equal (backed.name, Fighters ().Single ().name);
		// A won bet returns twice the stake: 900 + 2 * 100 = 1100, both in memory and in the
		// prefs.
		Assert.Equal (1100, Info.money);
		Assert.Equal (1100, PlayerPrefs.GetInt ("money"));
	}

	[Fact]
	public void DuelShowsTheFeeAndPaysItWhenTheOpponentFalls ()
	{
		Open ("Duel");
		ClassGlobalUnit[] clan = Info.clan [1].units;
		Assert.Same (clan, Units.units);
		Assert.Equal (clan.Select (c => c.name), Field<gui_list> (Units, "list").names);
		ClassGlobalUnit u = clan [2];
		Go (u.name);
		// The fee is 50 per level plus the armour value from sc_game; the labels show health in
		// tenths, against 100.
		int fee = u.level * 50 + One<sc_game> ().CalculateArmor (u, true);
		Assert.Contains ("[label] " + fee + " ", Screen ());
		Assert.Contains ("[label] " + u.level + "-level ", Screen ());
		Assert.Contains ("[label] " + u.health / 10 + "/100 ", Screen ());
		// the bow switch, usable as can_bow is set, drives bow in a duel
		Assert.True (Field<gui_tumbler> (Units, "tumbler_bow").enabled);
		Click ("Bows");
		Assert.True (One<sc_underground> ().bow);
		Go ("OK");
		Transform player = One<sc_player> ().player;
		Assert.Equal (GameObject.Find ("point 0").transform.position, player.position);
		Assert.Equal (1, player.GetComponent<sc_man> ().weapon);
		sc_man_new foe = Fighters ().Single ();
		Assert.Equal ((u.name, 1), (foe.name, foe.team));
		Frames (200);
		Assert.True (player.GetComponent<sc_man> ().health < Info.clan [0].units [0].health);
		foe.Damage (10000, Vector3.zero, 0, player.GetComponent<sc_man_new> (), 0);
		Frames (2);
		// Only the fee is paid, on top of 1000; the two frames let the fall be settled.
		Assert.Equal (1000 + fee, Info.money);
		Assert.Equal (1000 + fee, PlayerPrefs.GetInt ("money"));
	}

	[Fact]
	public void LostDuelPutsThePlayerBackWoundedWhereHeStoodAndTheNextDuelRuns ()
	{
		Open ("Duel");
		Transform player = One<sc_player> ().player;
		Vector3 door = player.position, place = GameObject.Find ("point 0").transform.position;
		Go ("OK");
		sc_man_new foe = Fighters ().Single ();
		Frames (100);
		player.GetComponent<sc_man_new> ().Damage (10000, Vector3.zero, 0, foe, 0);
		Frames (200);
		sc_man man = player.GetComponent<sc_man> ();
		Assert.True (door == player.position);
		// The lost duel leaves him at 1 health, in the man and in the prefs, and no arena fighter
		// remains.
		Assert.Equal ((1, 1), (man.health, PlayerPrefs.GetInt ("health")));
		Assert.Empty (Fighters ());
		// the foe of the next duel strikes him down again
		Go ("Arena");
		Go ("Duel");
		Go ("OK");
		Frames (10);
		// Ten frames after OK he is back on point 0; the loop then waits up to 200 frames for the
		// new foe to send him to the door, still at 1 health.
		Assert.True (place == player.position);
		for (int i = 0; i < 200 && player.position == place; i++) Frames (1);
		Assert.True (door == player.position);
		Assert.Equal (1, man.health);
	}

	[Fact]
	public void BetNeedsNeighboursAndMoneyAndALostStakeStaysLost ()
	{
		Load ("arena");
		Frames (2);
		ClassGlobalUnit[] clan = Info.clan [1].units;
		for (int k = 0; k < 6; k++) {
			Go ("Arena");
			Go ("Bets");
			int a = Array.IndexOf (clan, Units.units [0]), b = Array.IndexOf (clan, Units.units [1]);
			// Each opening picks two different members of clan 1 at most two places apart in the
			// clan's list.
			Assert.True (a >= 0 && b >= 0 && a != b && Math.Abs (a - b) <= 2, a + " " + b);
			Go ("Back");
			Assert.True (One<sc_player> ().player.gameObject.activeSelf);
		}
		Go ("Arena");
		Go ("Bets");
		Go ("OK");
		Go ("100");
		// With 99 the 100 stake is refused: nobody is spawned and the money is untouched.
		Info.money = 99;
		Click ("OK");
		Assert.Empty (Fighters ());
		Assert.Equal (99, Info.money);
		Info.money = 1000;
		Click ("OK");
		// while it runs, a second bet gives the money back and the fighters stay
		sc_man_new[] two = Fighters ();
		Frames (1);
		Go ("Arena");
		Go ("Bets");
		Go ("OK");
		Click ("OK");
		Assert.Equal (two, Fighters ());
		// 900 is 1000 less the first stake only.
		Assert.Equal (900, Info.money);
		// backed team 0; the first falls: the stake is lost and the winner leaves without turning on the player
		Fighters () [0].Damage (10000, Vector3.zero, 0, null, 0);
		Frames (2);
		Assert.Equal (900, Info.money);
		// The 300 frames give the winner time to leave the arena.
		Frames (300);
		Assert.Empty (Fighters ());
		Assert.True (One<sc_player> ().player);
	}
}
