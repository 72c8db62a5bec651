/*
 * Spawns the player at the first player point and a unit created with arguments 9 and 4 at the
 * first spawn point. Each frame it labels the button with text entry 6 of the current language.
 * The button is enabled only while the hit area reports the player inside and timeScale is 1. A
 * press clears the hit flag, disables the button and opens window 20.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_goodsman: MonoBehaviour
{
	[SerializeField]
	private Transform[] spawn_pints;
	[SerializeField]
	private Transform[] spawn_player;
    [SerializeField]
    private sc_game script_game;
    [SerializeField]
    private sc_player script_player;
	[SerializeField]
	private sc_language language;
    [SerializeField]
    private windows script_windows;
	[SerializeField]
	private sc_hitarea hit_area;
    [SerializeField]
    private gui_button2 button;

	public List<int> objects = new List<int>();

	void Start () 
    {
        script_game.CreateUnit(null, 0, 0, spawn_player[0].position, spawn_player[0].eulerAngles, true, 1, 0, true);
		script_game.CreateUnit (null, 9, 4, spawn_pints [0].position, spawn_pints [0].eulerAngles, false, -1, 0, true);
	}

	void Update () 
	{
        button.text = language.other.language[language.language].text[6];
		if (button.down_pressed) 
		{
			// Clearing hit makes the check below keep the button off until the trigger sets hit
			// again.
			hit_area.hit = false;
			button.EnabledFalse ();
			script_windows.ActivateWindow (true, 20, 0, false, true, false);
		}
		if (hit_area.hit && Time.timeScale == 1f)
			button.enabled = true;
		else
			button.enabled = false;
	}
}
