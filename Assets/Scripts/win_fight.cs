using System;
using UnityEngine;

/// <summary>
/// Arena menu. Button 0 opens a duel against one unit of the clan; button 1 sets up a bet between
/// two of them.
/// </summary>
public class win_fight : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.label.text = this.language.other.language[this.language.language].text[10];
		if (this.button_back.down_pressed)
		{
			this.script_windows.ActivateWindow(false, 0, 0, false, true, false);
		}
		for (int i = 0; i < this.button.Length; i++)
		{
			this.button[i].text = this.language.fight.language[this.language.language].text[i];
			if (this.button[i].down_pressed)
			{
				if (i == 0)
				{
					this.script_units.type = 0;
					this.script_units.units = this.script_info.clan[this.clan].units;
					this.script_windows.ActivateWindow(true, 14, 1, false, true, false);
				}
				if (i == 1)
				{
					// Picks a random unit, then a second index within two places of it. The second
					// index is clamped to the array and moved off the first. Example: 5 units,
					// first_index = 4, second_index drawn as 6, clamped to 4, equal to first_index,
					// so it becomes 3. The clan needs at least two units.
					int unit_count = this.script_info.clan[this.clan].units.Length;
					int first_index = UnityEngine.Random.Range(0, unit_count);
					int second_index = UnityEngine.Random.Range(first_index - 2, first_index + 3);
					if (second_index >= unit_count)
					{
						second_index = unit_count - 1;
					}
					else if (second_index < 0)
					{
						second_index = 0;
					}
					if (first_index == second_index)
					{
						if (second_index + 1 < unit_count)
						{
							second_index++;
						}
						else
						{
							second_index--;
						}
					}
					// Type 1 tells win_fight_units that units holds exactly the two fighters to
					// bet on.
					this.script_units.type = 1;
					this.script_units.units = new ClassGlobalUnit[2];
					this.script_units.units[0] = this.script_info.clan[this.clan].units[first_index];
					this.script_units.units[1] = this.script_info.clan[this.clan].units[second_index];
					this.script_windows.ActivateWindow(true, 14, 1, false, true, false);
				}
			}
		}
	}

	[SerializeField]
	private gui_button2 button_back;

	[SerializeField]
	private gui_text label;

	[SerializeField]
	private gui_button2[] button;

	[SerializeField]
	private windows script_windows;

	[SerializeField]
	private sc_info script_info;

	[SerializeField]
	private win_fight_units script_units;

	[SerializeField]
	private sc_language language;

	[SerializeField]
	private int clan = 1;
}
