/*
 * Spawns the player at the point whose index is stored in the "player_point" preference. It also
 * spawns a worker at spawn_work and one unit with a random type from 5 to 8 at every spawn_man
 * point. It then stores 1 in the preference so that later loads use the second point. Each frame
 * two buttons get text entries 10 and 6. Each one opens window 9 or 16 when pressed, and is
 * enabled only while its matching hit area flags the player and timeScale is 1.
 */
using UnityEngine;

public class sc_home: MonoBehaviour
{
    [SerializeField]
    private gui_button[] buttons;
	[SerializeField]
	private Transform[] spawn_man;
	[SerializeField]
	private Transform[] spawn_player;
	[SerializeField]
	private Transform spawn_work;
    [SerializeField]
    private sc_game script_game;
    [SerializeField]
    private sc_language language;
    [SerializeField]
    private windows script_windows;
	[SerializeField]
	private sc_hitarea[] hit_area;
    [SerializeField]
    private gui_button2[] button;

	void Start () 
    {
		// A missing key reads as 0, which is the first point. The stored index must lie within
		// spawn_player.
		script_game.CreateUnit(null, 0, 0, spawn_player[PlayerPrefs.GetInt("player_point")].position, spawn_player[PlayerPrefs.GetInt("player_point")].eulerAngles, true, 1, 0, true);
		script_game.CreateUnit (null, 9, 3, spawn_work.position, spawn_work.eulerAngles, false, -1, 0, true);
		CreateMans ();
		PlayerPrefs.SetInt ("player_point", 1);
	}

	void Update () 
	{
        button[0].text = language.other.language[language.language].text[10];
        button[1].text = language.other.language[language.language].text[6];
		if(button[0].down_pressed)
		{
			hit_area[0].hit = false;
			button[0].EnabledFalse();
			script_windows.ActivateWindow (true, 9, 0, false, true, false);
		}
		if (button[1].down_pressed) 
		{
			hit_area[1].hit = false;
			button[1].EnabledFalse();
			script_windows.ActivateWindow (true, 16, 0, false, true, false);
		}

		// Buttons and hit areas are paired by index, so button needs at least as many entries as
		// hit_area.
		for(int h = 0; h < hit_area.Length; h++)
		{
			if (hit_area[h].hit && Time.timeScale == 1f)
				button[h].enabled = true;
				else
				button[h].enabled = false;
		}
	}

	void CreateMans()
	{
		for (int i = 0; i < spawn_man.Length; i++) 
		{
			// The upper bound of the integer Random.Range is exclusive, so the type is 5, 6, 7 or
			// 8.
			script_game.CreateUnit (null, 4, Random.Range(5, 9), spawn_man [i].position, spawn_man [i].eulerAngles, false, 0, 0, true);
		}
	}
}
