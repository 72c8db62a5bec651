/*
 * Shows the results screen after a fight: who won, and each side's losses grouped by clan and unit
 * type, with counts and totals. Activate clears the lists and the loss tally and sets the labels,
 * then CalculateLoss folds the fight's per-unit loss lists into loss_unit and writes the rows and
 * totals. When script_fight has a script_fi, CalculateLoss also derives spirit and stamina from
 * those totals. The fight button opens window 27, and exit saves units and loads level 0. The
 * fight button is disabled when either side lost every unit it started with.
 */
using System;
using UnityEngine;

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
			// Clears the press so the window switch runs once for this press.
			this.button_fight.down_pressed = false;
			this.script_windows.ActivateWindow(true, 27, 0, false, true, false);
		}
		if (this.button_exit.down_pressed)
		{
			this.script_fight.SaveUnits();
			this.script_windows.LoadLevel(0);
		}
	}

	public void Activate()
	{
		this.list_0.Reset();
		this.list_1.Reset();
		// loss_unit must be emptied here because CalculateLoss only appends entries and increments
		// counts; without this, a second Activate would add the earlier fight's losses again.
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
		// A side whose loss count equals its starting count has lost every unit (for example 5
		// started and 5 lost), so another fight is blocked.
		if (this.script_fight.unit_start_count_0 == this.script_fight.unit_loss.unit_0.Count || this.script_fight.unit_start_count_1 == this.script_fight.unit_loss.unit_1.Count)
		{
			this.button_fight.enabled = false;
		}
	}

	private void CalculateLoss(ClassAutoFightUnit _unit)
	{
		int step_count = 0;
		this.list_0.Reset();
		this.list_1.Reset();
		if (_unit.unit_0.Count > 0)
		{
			for (int i = 0; i < _unit.unit_0.Count; i++)
			{
				// Each fallen unit either adds to the entry with the same clan and type or becomes
				// a new entry with count 1; losses A, A, B give entries A(2) and B(1).
				ClassGlobalTypeUnit fallen_unit = _unit.unit_0[i];
				bool found = false;
				for (int j = 0; j < this.loss_unit.unit_0.Count; j++)
				{
					// step_count counts inner-loop steps across both sides. Past 100000 the method
					// logs and returns, leaving lists and labels partly filled.
					step_count++;
					if (step_count > 100000)
					{
						Debug.Log("Error0");
						return;
					}
					ClassGlobalTypeUnit loss_entry = this.loss_unit.unit_0[j];
					if (fallen_unit.clan == loss_entry.clan && fallen_unit.type == loss_entry.type)
					{
						loss_entry.count++;
						found = true;
						break;
					}
				}
				if (!found)
				{
					ClassGlobalTypeUnit new_entry = new ClassGlobalTypeUnit();
					new_entry.clan = fallen_unit.clan;
					new_entry.type = fallen_unit.type;
					new_entry.count = 1;
					this.loss_unit.unit_0.Add(new_entry);
				}
			}
		}
		if (_unit.unit_1.Count > 0)
		{
			for (int k = 0; k < _unit.unit_1.Count; k++)
			{
				ClassGlobalTypeUnit fallen_unit = _unit.unit_1[k];
				bool found = false;
				for (int l = 0; l < this.loss_unit.unit_1.Count; l++)
				{
					step_count++;
					if (step_count > 100000)
					{
						Debug.Log("Error1");
						return;
					}
					ClassGlobalTypeUnit loss_entry = this.loss_unit.unit_1[l];
					if (fallen_unit.clan == loss_entry.clan && fallen_unit.type == loss_entry.type)
					{
						loss_entry.count++;
						found = true;
						// Pushing l past the loop bound ends the scan after a match, doing the job
						// that break does in the side-0 loop.
						l = 1000;
					}
				}
				if (!found)
				{
					ClassGlobalTypeUnit new_entry = new ClassGlobalTypeUnit();
					new_entry.clan = fallen_unit.clan;
					new_entry.type = fallen_unit.type;
					new_entry.count = 1;
					this.loss_unit.unit_1.Add(new_entry);
				}
			}
		}
		int lost_count_0 = 0;
		for (int m = 0; m < this.loss_unit.unit_0.Count; m++)
		{
			ClassGlobalTypeUnit loss_entry = this.loss_unit.unit_0[m];
			// Each row reads the localized unit-type name through the clan's unit at index type,
			// then appends the clan's nation and the count, e.g. name-nation(3).
			this.list_0.names.Add(this.language.unit_type.language[this.language.language].text[this.script_info.clan[loss_entry.clan].units[loss_entry.type].name_index] + "-" + this.script_info.clan[loss_entry.clan].nation + "(" + loss_entry.count + ")");
			lost_count_0 += loss_entry.count;
		}
		// The total counts units, not rows: entries with counts 2 and 1 give (3).
		this.lab_loss_0.text = this.language.gwn_other.language[this.language.language].text[9] + " (" + lost_count_0 + ")";
		int lost_count_1 = 0;
		for (int n = 0; n < this.loss_unit.unit_1.Count; n++)
		{
			ClassGlobalTypeUnit loss_entry = this.loss_unit.unit_1[n];
			this.list_1.names.Add(this.language.unit_type.language[this.language.language].text[this.script_info.clan[loss_entry.clan].units[loss_entry.type].name_index] + "-" + this.script_info.clan[loss_entry.clan].nation + "(" + loss_entry.count + ")");
			lost_count_1 += loss_entry.count;
		}
		this.lab_loss_1.text = this.language.gwn_other.language[this.language.language].text[10] + " (" + lost_count_1 + ")";
		// Unity's implicit bool test on the object skips this block when script_fi is unset or
		// destroyed.
		if (this.script_fight.script_fi)
		{
			// spirit = (side-1 losses − 1.5 × side-0 losses) × 2, truncated. Example:
			// lost_count_1 = 10 and lost_count_0 = 4 give (10 − 6) × 2 = 8.
			this.script_fight.script_fi.info.spirit = (lost_count_1 - (int)(lost_count_0 * 1.5f)) * 2;
			// player_share is player_count / (friend_count + player_count), the player's share of
			// the allies. Stamina is lost_count_1 × share × 5. Example: 2 players, 2 friends and 10
			// losses give 0.5 × 50 = 25.
			float player_share = 1f / ((float)(this.script_fight.script_fi.info.friend_count + this.script_fight.script_fi.info.player_count) / this.script_fight.script_fi.info.player_count);
			this.script_fight.script_fi.info.stamina = (int)(lost_count_1 * player_share * 5f);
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
