/*
 * Drives the home, forest and hunt scenes through their windows, buttons, touches and keys, and
 * checks what they show, what they store in the prefs and what they do to the player. LocalTest
 * holds the shared helpers: Open counts window n as open while GameObject.Find finds an object
 * named "window n", Show and Close switch windows through ActivateWindow and then run frames, and
 * Near compares positions to within 0.001. Each test loads one scene and runs frames until the
 * effect under test has had time to appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The local scenes' windows and input: win_health, win_global_map, win_button_opt, InputManager, sc_hitarea,
// sc_door_trigger, AdmobAdActivate (scenes home, forest, hunt).
public abstract class LocalTest : SceneTest
{
	protected static windows Win => One<windows> ();
	protected static sc_info Info => One<sc_info> ();
	protected static Transform Player => One<sc_game> ().player;
	protected static bool Open (int n) => GameObject.Find ("window " + n);
	protected static void Show (int n) { Win.ActivateWindow (true, n, 0, false, true, false); Frames (1); }
	protected static void Close () { Win.ActivateWindow (false, 0, 0, false, true, false); Frames (2); }
	protected static void Go (string caption) { Click (caption); Frames (1); }
	protected static void Near (Vector3 a, Vector3 b) => Assert.True (Vector3.Distance (a, b) < 1e-3f, a + " != " + b);
}

public class HomeTests : LocalTest
{
	[Fact]
	public void Zone_buttons_open_9_and_16_the_menu_10_12_25_and_the_backpack_is_bought_once ()
	{
		Load ("home");
		Assert.Contains ("[button] Home ", Screen ());
		Go ("Talk");
		Assert.True (Open (16));
		// Window 16 pauses the game (time scale 0) and hides the zone's Talk button.
		Assert.Equal (0, Time.timeScale);
		Assert.DoesNotContain ("Talk", Screen ());
		// Each pass closes the last window, opens the Home menu 9 and checks that the chosen item
		// replaces it with its own window.
		foreach (var (caption, n) in new [] { ("Sleep", 10), ("Chest", 12), ("Backpack", 25) }) {
			Close ();
			Go ("Home");
			Assert.True (Open (9));
			Go (caption);
			Assert.True (Open (n));
			Assert.False (Open (9));
		}
		// The backpack window shows 500 and 1000; buying takes the 500 from the 1000, raises the
		// inventory from 12 to 18, saves that and sets the save flag.
		Assert.Contains ("[label] 500 ", Screen ());
		Assert.Contains ("[label] 1000 ", Screen ());
		Click ("OK");
		Assert.False (Open (25));
		Assert.Equal ((500, 18, 18, 1), (Info.money, Info.max_inventory, PlayerPrefs.GetInt ("max_inventory"), PlayerPrefs.GetInt ("save")));
		Frames (1);
		Go ("Home");
		Assert.Contains ("Sleep", Screen ());
		Assert.DoesNotContain ("Backpack", Screen ());
	}

	[Fact]
	public void Backpack_needs_the_price_and_back_closes ()
	{
		Load ("home");
		// One short of the 500 price: OK leaves the window open and changes nothing.
		Info.money = 499;
		Go ("Home");
		Go ("Backpack");
		Click ("OK");
		Assert.True (Open (25));
		Assert.Equal ((499, 12), (Info.money, Info.max_inventory));
		Click ("Back");
		Assert.False (Open (25));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Zone_buttons_show_for_the_player_inside_at_full_speed_and_later_loads_start_at_point_1 ()
	{
		Load ("home");
		Assert.Equal (GameObject.Find ("spawn_player 0").transform.position, Player.position);
		Frames (100);
		// fight mode is off: the home men (team 0) do not attack the player (team 1)
		Assert.Equal (500, Player.GetComponent<sc_man> ().health);
		Time.timeScale = 0.5f;
		Frames (1);
		Assert.DoesNotContain ("Home", Screen ());
		Time.timeScale = 1;
		// At full speed and at (-1, 0, 0) the Home button shows but Talk does not, so that spot
		// lies in the Home zone only; at half speed no button showed.
		Player.position = new Vector3 (-1, 0, 0);
		Frames (2);
		Assert.Contains ("Home", Screen ());
		Assert.DoesNotContain ("Talk", Screen ());
		Restart ();
		Load ("home");
		Assert.Equal (GameObject.Find ("spawn_player 1").transform.position, Player.position);
	}

	[Fact]
	public void Health_window_shows_health_in_percent_and_satiety_and_stamina_in_tenths ()
	{
		Load ("home");
		sc_man m = One<sc_player> ().script_man;
		(m.health, m.health_max) = (40, 80);
		One<sc_player> ().satiety = 555;
		One<sc_player> ().stamina = 999;
		Show (11);
		Frames (1);
		Assert.Contains ("[label] 50/100 ", Screen ());
		Assert.Contains ("[label] 55/100 ", Screen ());
		Assert.Contains ("[label] 99/100 ", Screen ());
		Assert.Contains ("[label] Satiety ", Screen ());
		Click ("Back");
		Assert.False (Open (11));
	}

	[Fact]
	public void Door_trigger_tracks_what_stands_in_it_and_the_ad_hides_at_awake ()
	{
		Load ("home");
		Assert.False (Engine.Objects.Single (o => o.name == "Ad").activeSelf);
		sc_door_trigger door = One<sc_door_trigger> ();
		Assert.Null (door.hit_object);
		// One unit below the door's centre, the player is held by the door within 60 frames, and
		// he is let go one frame after he leaves.
		Player.position = door.transform.position - Vector3.up;
		Frames (60);
		Assert.Same (Player, door.hit_object);
		Player.position = Vector3.zero;
		Frames (1);
		Assert.Null (door.hit_object);
		// without contact a kept object is dropped after a second
		door.hit_object = Player;
		// A hand-set object is still held after 45 frames and is gone after 55.
		Frames (45);
		Assert.Same (Player, door.hit_object);
		Frames (10);
		Assert.Null (door.hit_object);
	}
}

public class ForestTests : LocalTest
{
	static sc_forest2 Forest => One<sc_forest2> ();
	static Transform Cam => GameObject.Find ("Camera").transform;
	static float Flat (Transform a) => Vector2.Distance (new Vector2 (a.position.x, a.position.z), new Vector2 (Cam.position.x, Cam.position.z));

	[Fact]
	public void Animals_appear_30_from_the_camera_up_to_the_cap_and_taken_items_show_and_save ()
	{
		Load ("forest");
		Frames (3000);
		// the cap is "mans_town" + 3; a try is made while the list holds no more than that
		Assert.Equal (4, Forest.animals.Count);
		Assert.True (Forest.animals.SequenceEqual (One<sc_game> ().animals));
		// Each animal stands on the ground (y 0), 30 units from the camera across the ground, to
		// three decimals.
		Assert.All (Forest.animals, a => { Assert.Equal (30, Flat (a), 3); Assert.Equal (0, a.position.y, 3); });
		Forest.AddToInventory (new [] { 11, 12 });
		Frames (1);
		// The two new items go after the two already held, and the fourth, 12, is saved under
		// inventory3 with a count of 4.
		Assert.Equal (new [] { 7, 10, 11, 12 }, Info.inventory);
		Assert.Contains ("[button] Ale ", Screen ());
		Assert.Equal ((4, 12), (PlayerPrefs.GetInt ("inventory_count"), PlayerPrefs.GetInt ("inventory3")));
		Assert.True (Engine.Objects.Single (o => o.name == "add to inventory").GetComponent<AudioSource> ().isPlaying);
		// The notices show one at a time: the first item's label is gone after 100 frames with the
		// next one up, and after 110 more the notice object is destroyed.
		Frames (100);
		Assert.DoesNotContain ("Ale", Screen ());
		Assert.Contains ("Bread", Screen ());
		Frames (110);
		Assert.Null (GameObject.Find ("add to inventory"));
	}

	[Fact]
	public void A_full_inventory_takes_what_fits_opens_help_1_and_saves_nothing ()
	{
		Load ("forest");
		// Eleven items against 2 held and a limit of 12: ten fit, the help message shows, and
		// neither the notice nor any save appears.
		Forest.AddToInventory (Enumerable.Repeat (12, 11).ToArray ());
		Frames (1);
		Assert.Equal (12, Info.inventory.Count);
		Assert.Contains ("The inventory is full.", Screen ());
		Assert.Null (GameObject.Find ("add to inventory"));
		Assert.False (PlayerPrefs.HasKey ("inventory_count"));
	}

	[Fact]
	public void No_animal_on_trees_triggers_or_past_400_and_far_ones_leave ()
	{
		PlayerPrefs.SetInt ("mans_town", 7);
		Load ("forest");
		GameObject oak = GameObject.Find ("oak");
		// The oak's collider, widened to 100 by 100, keeps animals away first as a tree and then
		// tagged as a trigger.
		oak.GetComponent<BoxCollider> ().size = new Vector3 (100, 10, 100);
		Frames (1500);
		oak.tag = "trigger";
		Frames (1500);
		Assert.Empty (Forest.animals);
		oak.SetActive (false);
		Cam.position = new Vector3 (440, 2, 0);
		Frames (1500);
		Assert.Empty (Forest.animals);
		Cam.position = new Vector3 (0, 2, 0);
		for (int i = 0; i < 1500 && Forest.animals.Count == 0; i++) Frames (1);
		Transform first = Forest.animals [0];
		// create_distance 100: beyond 150 it goes at the next try's cleanup
		Cam.position = new Vector3 (0, 2, 200);
		Frames (1500);
		Assert.False (first);
		Assert.DoesNotContain (One<sc_game> ().animals, a => a == first);
		Assert.All (Forest.animals, a => Assert.Equal (30, Flat (a), 3));
	}

	[Fact]
	public void Map_centres_on_the_player_zooms_20_to_200_and_pans_within_size_max ()
	{
		PlayerPrefs.SetInt ("mobile", 1);
		Load ("forest");
		Show (13);
		Transform map = GameObject.Find ("map camera").transform;
		Camera c = map.GetComponent<Camera> ();
		Near (new Vector3 (0, 300, 5), map.position);
		Click ("+");
		Assert.Equal (99, c.orthographicSize);
		c.orthographicSize = 200;
		Click ("-");
		Assert.Equal (200, c.orthographicSize);
		// a touch drag, scaled to the screen and clamped to 2: x moves with y, z against x
		Input.SetTouches (new Touch { deltaPosition = new Vector2 (1280, -7.2f) });
		Frames (2);
		Near (new Vector3 (-10, 300, 5 - 20), map.position);
		// Thirty drags the other way push the camera to its pan limit at (220, 300, 430).
		for (int i = 0; i < 30; i++) { Input.SetTouches (new Touch { deltaPosition = new Vector2 (-1280, 720) }); Frames (1); }
		Near (new Vector3 (220, 300, 430), map.position);
		Click ("OK");
		Assert.False (Open (13));
	}
}

public class HuntTests : LocalTest
{
	[Fact]
	public void Player_is_clan_0s_first_unit_in_the_given_armour_with_weapon_1_and_5_points_pay_300 ()
	{
		Load ("hunt");
		Frames (10);
		// The hunt's hero comes with weapon 1 and the listed armour values, and the camera is
		// turned to 90 degrees about y.
		Assert.Equal (1, Player.GetComponent<sc_man> ().weapon);
		Assert.Equal (new [] { 0, 231, 586, 0, 56, 0 }, Player.GetComponent<sc_man_new> ().unit.armor.Take (6).Select (a => a.value [0]));
		Assert.Equal ("Hero", Player.name);
		Near (new Vector3 (0, 90, 0), One<sc_game> ()._camera.eulerAngles);
		sc_object_score score = One<sc_object_score> ();
		score.score = 5;
		Frames (1);
		// Reaching 5 points adds 300 to the 1000 purse, resets the score to 0, and saves the money
		// and the save flag.
		Assert.Equal ((1300, 0, 1300), (Info.money, score.score, PlayerPrefs.GetInt ("money")));
		Assert.Equal (1, PlayerPrefs.GetInt ("save"));
		// under 5 pays nothing; a jump past 5 pays once
		score.score = 4;
		Frames (5);
		Assert.Equal (1300, Info.money);
		score.score = 7;
		Frames (5);
		// 7 also pays a single 300 and drops to 0, not to the 2 left over.
		Assert.Equal ((1600, 0), (Info.money, score.score));
	}

	[Fact]
	public void Layout_editor_stores_defaults_once_saves_positions_and_switches_and_back_restores_the_controls ()
	{
		Load ("hunt");
		sc_input inp = One<sc_input> ();
		inp.input_horse.gameObject.SetActive (false);
		Show (17);
		// Opening window 17 shows the horse controls, hides the spectator ones and Touch, and lets
		// the fire button be moved.
		Assert.True (inp.input_horse.gameObject.activeSelf);
		Assert.False (inp.input_cpectator.gameObject.activeSelf);
		Assert.Null (GameObject.Find ("Touch"));
		Assert.True (inp.but_fire.GetComponent<gui_move_button> ().enabled);
		inp.but_fire.transform.localPosition = new Vector3 (0.5f, 0.4f, 0);
		Go ("Fire button");
		Go ("Joystick");
		Assert.Equal ((0f, true), (inp.but_fire.radius_max, inp.joystick.statical));
		Go ("Save");
		// Save stores the moved position, 0.5, and the first default, 0.85, with both static
		// switches as 1.
		Assert.Equal ((0.5f, 0.85f), (PlayerPrefs.GetFloat ("but_firepos_x"), PlayerPrefs.GetFloat ("but_firedef_pos_x")));
		Assert.Equal ((1, 1), (PlayerPrefs.GetInt ("fire_static"), PlayerPrefs.GetInt ("joystick_static")));
		Go ("Back");
		Assert.False (Open (17));
		Assert.False (inp.input_horse.gameObject.activeSelf);
		Assert.True (inp.input_cpectator.gameObject.activeSelf);
		Assert.False (inp.ui_but_dismount.gameObject.activeSelf);
		Assert.NotNull (GameObject.Find ("Touch"));
		Assert.False (inp.but_fire.GetComponent<gui_move_button> ().enabled);
		// opened again: the defaults stay the first ones, and Default puts the buttons back there
		Show (17);
		Assert.Equal (0.85f, PlayerPrefs.GetFloat ("but_firedef_pos_x"));
		Go ("Default");
		Near (new Vector3 (0.85f, 0.7f, 0), inp.but_fire.transform.localPosition);
	}

	[Fact]
	public void InputManager_reads_its_buttons_each_frame_and_a_middle_touch_turns_the_view ()
	{
		Load ("hunt");
		InputManager im = One<InputManager> ();
		Click ("fire");
		Assert.True (im.fire);
		Assert.False (im.pause);
		Frames (1);
		Assert.False (im.fire);
		Click ("pause");
		Assert.True (im.pause);
		im.mobile = true;
		// A touch that begins mid-screen at x 640 turns the view by (1, -2) after two frames; one
		// at x 200 leaves the view at zero.
		Input.SetTouches (new Touch { position = new Vector2 (640, 300), deltaPosition = new Vector2 (3.2f, -720), phase = TouchPhase.Began });
		Frames (2);
		Near (new Vector2 (1, -2), InputManager.view);
		Assert.True (im.touch);
		Input.SetTouches (new Touch { position = new Vector2 (200, 300), deltaPosition = new Vector2 (64, 0) });
		Frames (2);
		Assert.Equal (Vector2.zero, InputManager.view);
	}
}
