using System;
using UnityEngine;

/// <summary>
/// After-battle summary: each side's losses grouped by clan and unit type, the winner text, and
/// buttons to fight again or exit.
/// </summary>
public class win_fight_loss : MonoBehaviour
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
			// The press is consumed so the window is opened once per press.
			this.button_fight.down_pressed = false;
			this.script_windows.ActivateWindow(true, 27, 0, false, true, false);
		}
		if (this.button_exit.down_pressed)
		{
			// Units are saved before level 0 is loaded.
			this.script_fight.SaveUnits();
			this.script_windows.LoadLevel(0);
		}
	}

	public void Activate()
	{
		this.list_0.Reset();
		this.list_1.Reset();
		// loss_unit is added to, never rebuilt, so it must be emptied before CalculateLoss.
		this.loss_unit.unit_0.Clear();
		this.loss_unit.unit_1.Clear();
		this.lab_loss_0.text = this.language.gwn_other.language[this.language.language].text[9];
		this.lab_loss_1.text = this.language.gwn_other.language[this.language.language].text[10];
		if (this.script_fight.winner)
		{
			this.lab_winer.text = this.language.gwn_other.language[this.language.language].text[19];
		}
		else
		{
			this.lab_winer.text = this.language.gwn_other.language[this.language.language].text[20];
		}
		this.CalculateLoss(this.script_fight.unit_loss);
		// Fighting again is disabled once either side has lost every unit it started with.
		if (this.script_fight.unit_start_count_0 == this.script_fight.unit_loss.unit_0.Count || this.script_fight.unit_start_count_1 == this.script_fight.unit_loss.unit_1.Count)
		{
			this.button_fight.enabled = false;
		}
	}

	/// <summary>
	/// Merges each side's lost units by (clan, type) into loss_unit. It fills the lists with
	/// "name-nation(count)" lines and the labels with totals. Example: three lost units of the same
	/// clan and type give one entry with count 3.
	/// </summary>
	private void CalculateLoss(ClassAutoFightUnit _unit)
	{
		int num = 0;
		this.list_0.Reset();
		this.list_1.Reset();
		if (_unit.unit_0.Count > 0)
		{
			for (int i = 0; i < _unit.unit_0.Count; i++)
			{
				ClassGlobalTypeUnit classGlobalTypeUnit = _unit.unit_0[i];
				bool flag = false;
				for (int j = 0; j < this.loss_unit.unit_0.Count; j++)
				{
					// num counts inner-loop steps across both sides. Past 100000 the method logs
					// and returns, leaving lists and labels partly filled.
					num++;
					if (num > 100000)
					{
						Debug.Log("Error0");
						return;
					}
					ClassGlobalTypeUnit classGlobalTypeUnit2 = this.loss_unit.unit_0[j];
					if (classGlobalTypeUnit.clan == classGlobalTypeUnit2.clan && classGlobalTypeUnit.type == classGlobalTypeUnit2.type)
					{
						classGlobalTypeUnit2.count++;
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					ClassGlobalTypeUnit classGlobalTypeUnit3 = new ClassGlobalTypeUnit();
					classGlobalTypeUnit3.clan = classGlobalTypeUnit.clan;
					classGlobalTypeUnit3.type = classGlobalTypeUnit.type;
					classGlobalTypeUnit3.count = 1;
					this.loss_unit.unit_0.Add(classGlobalTypeUnit3);
				}
			}
		}
		if (_unit.unit_1.Count > 0)
		{
			for (int k = 0; k < _unit.unit_1.Count; k++)
			{
				ClassGlobalTypeUnit classGlobalTypeUnit4 = _unit.unit_1[k];
				bool flag2 = false;
				for (int l = 0; l < this.loss_unit.unit_1.Count; l++)
				{
					num++;
					if (num > 100000)
					{
						Debug.Log("Error1");
						return;
					}
					ClassGlobalTypeUnit classGlobalTypeUnit5 = this.loss_unit.unit_1[l];
					if (classGlobalTypeUnit4.clan == classGlobalTypeUnit5.clan && classGlobalTypeUnit4.type == classGlobalTypeUnit5.type)
					{
						classGlobalTypeUnit5.count++;
						flag2 = true;
						// Setting l to 1000 ends the scan after the first match, provided the list
						// has fewer than 1000 entries.
						l = 1000;
					}
				}
				if (!flag2)
				{
					ClassGlobalTypeUnit classGlobalTypeUnit6 = new ClassGlobalTypeUnit();
					classGlobalTypeUnit6.clan = classGlobalTypeUnit4.clan;
					classGlobalTypeUnit6.type = classGlobalTypeUnit4.type;
					classGlobalTypeUnit6.count = 1;
					this.loss_unit.unit_1.Add(classGlobalTypeUnit6);
				}
			}
		}
		int num2 = 0;
		for (int m = 0; m < this.loss_unit.unit_0.Count; m++)
		{
			ClassGlobalTypeUnit classGlobalTypeUnit7 = this.loss_unit.unit_0[m];
			string text = string.Concat(new object[]
			{
				this.language.unit_type.language[this.language.language].text[this.script_info.clan[classGlobalTypeUnit7.clan].units[classGlobalTypeUnit7.type].name_index],
				"-",
				this.script_info.clan[classGlobalTypeUnit7.clan].nation,
				"(",
				classGlobalTypeUnit7.count,
				")"
			});
			this.list_0.names.Add(text);
			num2 += classGlobalTypeUnit7.count;
		}
		this.lab_loss_0.text = string.Concat(new object[]
		{
			this.language.gwn_other.language[this.language.language].text[9],
			" (",
			num2,
			")"
		});
		int num3 = 0;
		for (int n = 0; n < this.loss_unit.unit_1.Count; n++)
		{
			ClassGlobalTypeUnit classGlobalTypeUnit8 = this.loss_unit.unit_1[n];
			string text2 = string.Concat(new object[]
			{
				this.language.unit_type.language[this.language.language].text[this.script_info.clan[classGlobalTypeUnit8.clan].units[classGlobalTypeUnit8.type].name_index],
				"-",
				this.script_info.clan[classGlobalTypeUnit8.clan].nation,
				"(",
				classGlobalTypeUnit8.count,
				")"
			});
			this.list_1.names.Add(text2);
			num3 += classGlobalTypeUnit8.count;
		}
		this.lab_loss_1.text = string.Concat(new object[]
		{
			this.language.gwn_other.language[this.language.language].text[10],
			" (",
			num3,
			")"
		});
		if (this.script_fight.script_fi)
		{
			// spirit = (side-1 losses − 1.5 × side-0 losses) × 2, truncated. Example: num3 = 10
			// and num2 = 4 give (10 − 6) × 2 = 8.
			this.script_fight.script_fi.info.spirit = (num3 - (int)((float)num2 * 1.5f)) * 2;
			// num4 is player_count / (friend_count + player_count), the player's share of the
			// allies. Stamina is num3 × share × 5. Example: 2 players, 2 friends and 10 losses
			// give 0.5 × 50 = 25.
			float num4 = 1f / ((float)(this.script_fight.script_fi.info.friend_count + this.script_fight.script_fi.info.player_count) / (float)this.script_fight.script_fi.info.player_count);
			this.script_fight.script_fi.info.stamina = (int)((float)num3 * num4 * 5f);
		}
	}

	[SerializeField]
	private gui_button2 button_exit;

	[SerializeField]
	private gui_button2 button_fight;

	[SerializeField]
	private gui_label lab_loss_0;

	[SerializeField]
	private gui_label lab_loss_1;

	[SerializeField]
	private gui_label lab_winer;

	[SerializeField]
	private gui_list list_0;

	[SerializeField]
	private gui_list list_1;

	[SerializeField]
	private windows script_windows;

	[SerializeField]
	private sc_info script_info;

	[SerializeField]
	private sc_fight script_fight;

	[SerializeField]
	private sc_language language;

	public ClassAutoFightUnit loss_unit;
}
