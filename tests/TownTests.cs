/*
 * Drives the town and interior scenes through the SceneTest host: each test loads a scene, steps
 * frames, clicks buttons by caption, then reads window states, screen text, sc_info and
 * PlayerPrefs. Doors open windows 21 or 22, the goods trader 20 and then 19, a town man's talk 28,
 * the armourer 2, 4 and 7, and the doctor 18. Asserts made straight after a Click check what the
 * click itself set. Reads of Screen come after one Frames step, so that the newly opened window
 * has been drawn. Each test begins with an empty prefs file and 1000 silver.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The local scenes `town` and `interior`: doors, the trader, the town men's talk and the interior's shops.
public class TownTests : SceneTest
{
	/// <summary>
	/// Looked up on each use, so it still finds the windows object after a scene load replaces it.
	/// </summary>
	static windows Win => One<windows> ();
	/// <summary>
	/// True when panel n of windows.window is active; n must be inside that array.
	/// </summary>
	static bool Open (int n) => Win.window [n].gameObject.activeSelf;
	static sc_info Info => One<sc_info> ();
	// the town man standing by the player (talk_man of the interior once found)
	static sc_bot_town Near => Object.FindObjectsOfType<sc_bot_town> ().OrderBy (b => b.transform.position.magnitude).First ();

	[Fact]
	public void Door_entrance_shows_the_place_and_OK_pays_the_fee_and_loads_the_level ()
	{
		Load ("town");
		Frames (10);
		Click ("Tavern");
		// The entrance window pauses the game by setting timeScale to 0 until OK or Back.
		Assert.True (Open (21));
		Assert.Equal (0, Time.timeScale);
		Frames (1);
		string s = Screen ();
		Assert.Contains ("Food and drink.", s);
		Assert.Contains ("Entrance fee", s);
		// The fee of 10 and the purse of 1000 are shown as labels; 1000 - 10 gives the 990 checked
		// after OK.
		Assert.Contains ("[label] 10 ", s);
		Assert.Contains ("[label] 1000 ", s);
		Click ("OK");
		Assert.Equal ("interior", Scenes.current);
		// The level number and spawn point are written to prefs on entering, before the interior
		// loads.
		Assert.Equal (11, PlayerPrefs.GetInt ("LoadLevel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("spawn_point"));
		Assert.Equal (990, Info.money);
	}

	[Fact]
	public void Door_button_needs_the_player_inside_at_time_scale_1_and_too_little_money_stays_until_Back ()
	{
		Load ("town");
		Frames (10);
		sc_door door = One<sc_door> ();
		gui_button2 b = Field<gui_button2> (door, "button");
		Assert.True (b.enabled);
		// Ten units away from the door, the button turns off within two frames. Back at the door
		// at timeScale 0.5 it stays off, and it only returns at timeScale 1.
		One<sc_game> ().player.position = new Vector3 (0, 0, 10);
		Frames (2);
		Assert.False (b.enabled);
		Time.timeScale = 0.5f;
		One<sc_game> ().player.position = Vector3.zero;
		Frames (2);
		Assert.False (b.enabled);
		Time.timeScale = 1;
		Frames (2);
		// 5 silver is under the fee of 10, so OK leaves the scene, the window and the money as
		// they were.
		Info.money = 5;
		Click ("Tavern");
		Frames (1);
		Click ("OK");
		Frames (2);
		Assert.Equal ("town", Scenes.current);
		Assert.True (Open (21));
		Assert.Equal (5, Info.money);
		Click ("Back");
		Frames (1);
		Assert.False (Open (21));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Door_outside_its_hours_is_red_and_opens_the_closed_window ()
	{
		// The hour is read from the "hour" pref when the scene loads; at 23 the tavern is shut.
		PlayerPrefs.SetFloat ("hour", 23);
		Load ("town");
		Frames (10);
		Material m = GameObject.Find ("mission_place").GetComponent<Renderer> ().material;
		// The door marker's _TintColor shows the door state: red when shut, green when open.
		Assert.Equal ((Color)new Color32 (255, 0, 0, 255), m.GetColor ("_TintColor"));
		Click ("Tavern");
		Frames (1);
		Assert.True (Open (22));
		Assert.Contains ("Closed. Come back later.", Screen ());
		Click ("OK");
		Assert.False (Open (22));
		Assert.Equal ("town", Scenes.current);
		// at day the door opens again: the check repeats every 2 s
		One<sc_game> ().time = new Vector3 (9, 0, 0);
		// A frame is 0.02 s, so 110 frames are 2.2 s, which is past one 2 s check at the new hour
		// 9.
		Frames (110);
		Assert.Equal ((Color)new Color32 (0, 255, 0, 255), m.GetColor ("_TintColor"));
	}

	[Fact]
	public void Interior_door_that_closes_shows_window_23_and_leaves_after_3_s ()
	{
		PlayerPrefs.SetFloat ("hour", 23);
		Load ("interior");
		Frames (10);
		// The closing window keeps time running. 150 frames are 3 s, after which the player is
		// back in town at spawn point 2.
		Assert.True (Open (23));
		Assert.Equal (1, Time.timeScale);
		Frames (150);
		Assert.Equal ("town", Scenes.current);
		Assert.Equal (2, PlayerPrefs.GetInt ("spawn_point"));
	}

	[Fact]
	public void Goodsman_talk_opens_the_trader_and_goods_sell_from_his_stock ()
	{
		Load ("town");
		Frames (10);
		Click ("Talk");
		Assert.True (Open (20));
		Frames (1);
		Assert.Contains ("Merchant", Screen ());
		Click ("Buy");
		Assert.True (Open (19));
		Frames (1);
		Assert.Contains ("[button] Potion", Screen ());
		Click ("Spear");
		Click ("Order");
		Assert.False (Open (19));
		// The spear costs 70 (1000 to 930), and its item 6 is appended after the starting items 7
		// and 10. Money and inventory count are saved at once.
		Assert.Equal (930, Info.money);
		Assert.Equal (new [] { 7, 10, 6 }, Info.inventory);
		Assert.Equal (930, PlayerPrefs.GetInt ("money"));
		Assert.Equal (3, PlayerPrefs.GetInt ("inventory_count"));
	}

	[Fact]
	public void Shop_with_a_full_inventory_shows_the_helpbox_until_it_is_clicked ()
	{
		Load ("town");
		Frames (10);
		// A limit of 2 equals the two starting items, so Order charges nothing and shows the
		// helpbox instead.
		Info.max_inventory = 2;
		Click ("Talk");
		Frames (1);
		Click ("Buy");
		Frames (1);
		Click ("Order");
		Assert.Equal (1000, Info.money);
		Frames (1);
		Assert.Contains ("The inventory is full.", Screen ());
		Click ("The inventory is full.");
		Assert.False (Win.helpbox.gameObject.activeSelf);
	}

	[Fact]
	public void Town_men_appear_on_free_spots_walk_and_talk_gives_fame_once ()
	{
		Load ("interior");
		Frames (100);
		sc_game game = One<sc_game> ();
		// After 100 frames the interior holds four units, exactly one of them at the origin, and
		// the one with x > 3 is checked to be walking.
		Assert.Equal (4, game.units.Count);
		Assert.Single (game.units, u => u.position.magnitude < 0.5f);
		sc_bot_town walker = game.units.Select (u => u.GetComponent<sc_bot_town> ()).First (b => b && b.transform.position.x > 3);
		Vector3 p = walker.transform.position;
		Frames (10);
		Assert.NotEqual (p, walker.transform.position);
		sc_bot_town man = Near;
		// Setting both wishes to 1 makes this man willing to talk and to spread the player's fame.
		man.dialog_want_talk = man.dialog_want_fame = 1;
		Frames (1);
		Click ("Talk");
		Assert.True (Open (28));
		// windows.script_man_talk holds the man being talked to, so the dialog acts on him.
		Assert.Same (man, Win.script_man_talk);
		Frames (1);
		Assert.Contains ("Hello, traveller.", Screen ());
		Click ("Tell about me");
		Assert.Contains ("Thanks, I will tell everyone about you.", Screen ());
		// Fame is given only once per man: the second "Tell about me" answers that they have
		// talked and leaves fame at 3.
		Assert.Equal (3, Info.fame);
		Click ("Back");
		Frames (1);
		Click ("Tell about me");
		Frames (1);
		Assert.Contains ("We have already talked.", Screen ());
		Assert.Equal (3, Info.fame);
		Click ("Back");
		Frames (1);
		Click ("Back");
		Assert.False (Open (28));
		// Quit saves fame, clears LoadLevel to 0 and goes to the map.
		Click ("Quit");
		Assert.Equal (3, PlayerPrefs.GetInt ("fame"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LoadLevel"));
		Assert.Equal ("map", Scenes.current);
	}

	[Fact]
	public void Talk_button_comes_within_1_5_and_goes_beyond_2_and_a_man_may_refuse ()
	{
		Load ("interior");
		Frames (100);
		sc_interior_control c = One<sc_interior_control> ();
		// The button comes on within 1.5 and goes off only beyond 2. At 1.9 it stays on; at 2.1 it
		// turns off and the man's talk_man is cleared.
		gui_button2 talk = Field<gui_button2> (c, "button_talk");
		Assert.True (talk.enabled);
		sc_bot_town man = Near;
		man.transform.position = new Vector3 (1.9f, 0, 0);
		Frames (1);
		Assert.True (talk.enabled);
		man.transform.position = new Vector3 (2.1f, 0, 0);
		Frames (2);
		Assert.False (talk.enabled);
		Assert.Null (man.talk_man);
		man.transform.position = new Vector3 (1.2f, 0, 0);
		// 55 frames at 1.2 let the button come back on before Talk is clicked.
		Frames (55);
		man.dialog_want_talk = 0;
		Click ("Talk");
		Frames (1);
		Assert.Contains ("I do not want to talk to you.", Screen ());
		Click ("Back");
		Assert.False (Open (28));
	}

	/// <summary>
	/// Type 0 is not a soldier, a wish of 0 refuses, and 10 silver is under the price of 15; only
	/// the last row joins.
	/// </summary>
	[Theory]
	[InlineData (0, 2, 1000, "I am not a soldier.")]
	[InlineData (1, 0, 1000, "No.")]
	[InlineData (1, 2, 10, "You do not have enough silver.")]
	[InlineData (1, 2, 1000, "I am joining your army!")]
	public void Recruit_answers_by_the_man_and_the_money (int type_man, int want, int money, string answer)
	{
		Load ("interior");
		Frames (100);
		sc_bot_town man = Near;
		man.dialog_want_talk = 1;
		man.dialog_type_man = type_man;
		man.dialog_want_recruit = want;
		Info.money = money;
		int army = Info.global_unit [0].unit_count;
		Click ("Talk");
		Frames (1);
		Click ("Join my army");
		Frames (1);
		Assert.Contains (answer, Screen ());
		bool joined = answer.StartsWith ("I am joining");
		// Guard: price_index 3, level 2: 3 * 2 * 5 / 2 = 15
		Assert.Equal (joined ? 985 : money, Info.money);
		Assert.Equal (army + (joined ? 1 : 0), Info.global_unit [0].unit_count);
		// stored at once, while the talk window stops time
		Assert.Equal (joined ? 985 : 0, PlayerPrefs.GetInt ("money"));
		if (!joined) return;
		// The recruit is added to the player's army, global_unit[0], as clan 4, type 5.
		Assert.Contains (Info.global_unit [0].unit, u => u.clan == 4 && u.type == 5);
		Click ("Back");
		Frames (1);
		Click ("Join my army");
		Frames (1);
		Assert.Contains ("I already serve you.", Screen ());
	}

	[Fact]
	public void Recruit_with_a_debt_takes_price_and_debt_and_a_full_army_refuses ()
	{
		Load ("interior");
		Frames (100);
		sc_bot_town man = Near;
		man.dialog_want_talk = 1;
		man.dialog_type_man = 1;
		man.dialog_want_recruit = 1;
		// A debt of 40 is shown and must be paid together with the price.
		man.dialog_dept = 40;
		Click ("Talk");
		Frames (1);
		Click ("Join my army");
		Frames (1);
		Assert.Contains ("Pay my debt first.", Screen ());
		Assert.Contains ("[label] 40 ", Screen ());
		// With max_units equal to unit_count the army counts as full, so paying is refused and no
		// money is taken.
		Info.global_unit [0].max_units = Info.global_unit [0].unit_count;
		Click ("Pay the debt");
		Frames (1);
		Assert.Contains ("Your army is full.", Screen ());
		Assert.Equal (1000, Info.money);
		Info.global_unit [0].max_units = 50;
		Click ("Back");
		Frames (1);
		Click ("Join my army");
		Frames (1);
		Click ("Pay the debt");
		// Price 15 plus debt 40 leaves 945, and the army is saved at once into global_unit0.
		Assert.Equal (1000 - 15 - 40, Info.money);
		Assert.Equal (10, man.dialog_want_recruit);
		Assert.Equal (945, PlayerPrefs.GetInt ("money"));
		Assert.Contains ("\"clan\":4,\"type\":5", PlayerPrefs.GetString ("global_unit0"));
	}

	[Fact]
	public void Armourer_categories_open_window_4_that_sells_their_items_and_sale_opens_7 ()
	{
		Load ("interior");
		Frames (10);
		Click ("Armourer");
		Assert.True (Open (2));
		Frames (1);
		Click ("Armour");
		Assert.True (Open (4));
		// Armour is shop category 1. The mail costs 200 and adds item 2.
		Assert.Equal (1, Win.sh_num);
		Frames (1);
		Assert.Contains ("[button] Mail ", Screen ());
		Click ("Order");
		Assert.Equal (1000 - 200, Info.money);
		Assert.Equal (new [] { 7, 10, 2 }, Info.inventory);
		// Reopens window 2 directly, so that Sell can be clicked and shown to open window 7.
		Win.ActivateWindow (true, 2, 0, false, true, false);
		Frames (1);
		Click ("Sell");
		Assert.True (Open (7));
	}

	[Fact]
	public void Bar_food_costs_money_and_adds_satiety_health_and_stamina_and_saves ()
	{
		Load ("interior");
		Frames (10);
		sc_player p = One<sc_player> ();
		// The ale costs 5 and adds 20 to satiety, stamina and health: 100 to 120 and 400 to 420.
		p.satiety = p.stamina = 100;
		p.script_man.health = 400;
		Click ("Tavern");
		Frames (1);
		Click ("Ale");
		Click ("Order");
		Assert.False (Open (1));
		Assert.Equal (995, Info.money);
		Assert.Equal (new [] { 120, 120, 420 }, new [] { p.satiety, p.stamina, p.script_man.health });
		// saved: a new start reads it back
		Restart ();
		Load ("interior");
		p = One<sc_player> ();
		Assert.Equal (new [] { 120, 120, 420, 995 }, new [] { p.satiety, p.stamina, p.script_man.health, Info.money });
	}

	[Fact]
	public void Doctor_heals_in_window_18_and_sells_his_goods_in_19 ()
	{
		Load ("interior");
		Frames (10);
		Click ("Doctor");
		Frames (1);
		Click ("Heal");
		Assert.True (Open (18));
		Win.ActivateWindow (true, 3, 0, false, true, false);
		Frames (1);
		Click ("Medicine");
		Frames (1);
		// The doctor's Medicine category lists only item 10. It costs 50, and it is added after
		// the two starting items.
		Assert.Equal (new [] { 10 }, Field<gui_inventory> (One<win_shop_goods> (), "inventory").objects);
		Click ("Order");
		Assert.Equal (950, Info.money);
		Assert.Contains (10, Info.inventory.Skip (2));
	}
}
