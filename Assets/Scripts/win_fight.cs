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
					// num2 = 4, num3 drawn as 6, clamped to 4, equal to num2, so it becomes 3. The
					// clan needs at least two units.
					int num = this.script_info.clan[this.clan].units.Length;
					int num2 = UnityEngine.Random.Range(0, num);
					int num3 = UnityEngine.Random.Range(num2 - 2, num2 + 3);
					if (num3 >= num)
					{
						num3 = num - 1;
					}
					else if (num3 < 0)
					{
						num3 = 0;
					}
					if (num2 == num3)
					{
						if (num3 + 1 < num)
						{
							num3++;
						}
						else
						{
							num3--;
						}
					}
					// Type 1 tells win_fight_units that units holds exactly the two fighters to
					// bet on.
					this.script_units.type = 1;
					this.script_units.units = new ClassGlobalUnit[2];
					this.script_units.units[0] = this.script_info.clan[this.clan].units[num2];
					this.script_units.units[1] = this.script_info.clan[this.clan].units[num3];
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
