/*
 * Shows the two armies before a fight and lets the player start it or leave. Activate resets both
 * info lists and points them at the global_unit_0 and global_unit_1 held by script_windows. The
 * fight button clears its press, closes the window and restarts the fight; exit saves units and
 * loads level 0.
 */
using UnityEngine;

public class win_fight_solders : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.button_exit.text = this.language.entrance.language[this.language.language].text[0];
		this.button_fight.text = this.language.gwn_other.language[this.language.language].text[21];
		if (this.button_fight.down_pressed)
		{
			this.button_fight.down_pressed = false;
			this.script_windows.ActivateWindow(false, 0, 0, false, true, false);
			this.script_fight.Restart();
		}
		if (this.button_exit.down_pressed)
		{
			this.script_fight.SaveUnits();
			this.script_windows.LoadLevel(0);
		}
	}

	public void Activate()
	{
		this.list_info_0.Reset();
		this.list_info_1.Reset();
		this.list_info_0.global_unit = this.script_windows.global_unit_0;
		this.list_info_1.global_unit = this.script_windows.global_unit_1;
	}

	[SerializeField]
	private gui_button2 button_exit;

	[SerializeField]
	private gui_button2 button_fight;

	[SerializeField]
	private gui_units_info2 list_info_0;

	[SerializeField]
	private gui_units_info2 list_info_1;

	[SerializeField]
	private windows script_windows;

	[SerializeField]
	private sc_info script_info;

	[SerializeField]
	private sc_fight script_fight;

	[SerializeField]
	private sc_language language;
}
